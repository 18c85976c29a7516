/*
 * Shows a row of star toggle buttons whose checked state mirrors an integer rating. RatingValue
 * binds two-way by default, and each change makes OnValueChanged check the first N buttons in the
 * content Grid and uncheck the rest. Star clicks set the rating from the button's Tag, then raise
 * OnUserRated.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Drabera.Controls.Common
{
    public partial class RatingControl : UserControl
    {
        public event EventHandler OnUserRated;

        public static readonly DependencyProperty RatingValueProperty = DependencyProperty.Register(
            "RatingValue", typeof(int), typeof(RatingControl), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        //the number of stars
        private int starCount = 5;

        public int RatingValue
        {
            get { return (int)GetValue(RatingValueProperty); }
            set
            {
                // Values set through this property are clamped to 0..starCount, so 7 becomes 5 and
                // -1 becomes 0.
                if (value < 0)
                {
                    SetValue(RatingValueProperty, 0);
                }
                else if (value > starCount)
                {
                    SetValue(RatingValueProperty, starCount);
                }
                else
                {
                    SetValue(RatingValueProperty, value);
                }
            }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RatingControl rc = d as RatingControl;
            int newValue = (int)e.NewValue;
            UIElementCollection col = ((Grid)rc.Content).Children;

            ToggleButton tb = null;
            // Children are matched by index, so the first newValue Grid children are checked; a
            // child that is not a ToggleButton is skipped but still takes up an index.
            for (int i = 0; i < newValue; i++)
            {
                tb = col[i] as ToggleButton;
                if (tb != null)
                    tb.IsChecked = true;
            }
            for (int i = newValue; i < col.Count; i++)
            {
                tb = col[i] as ToggleButton;
                if (tb != null)
                    tb.IsChecked = false;
            }
        }

        public RatingControl()
        {
            this.InitializeComponent();
        }

        private void OnStarClick(Object sender, RoutedEventArgs e)
        {
            ToggleButton btn = sender as ToggleButton;
            int count = int.Parse((string)btn.Tag);
            // The button has already toggled when Click fires. Clicking an unchecked star, or one
            // below the current rating, sets the rating to that star; clicking the top checked
            // star lowers it by one, so rating 3 with star 3 gives 2.
            if (btn.IsChecked.Value || count < this.RatingValue)
            {
                //change the value of dependency
                RatingValue = count;
            }
            else
            {
                //change the value of dependency
                RatingValue = count - 1;
            }

            EventHandler handler = OnUserRated;
            if (handler != null)
                handler(this, null);
            e.Handled = true;
        }
    }
}
