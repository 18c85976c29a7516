using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Drabera.Controls.ColorPicker
{
    /// <summary>
    /// A hue slider and a saturation (left to right) by value (top to bottom) area.
    /// </summary>
    public partial class ColorPicker : UserControl
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            "SelectedColor", typeof(Color), typeof(ColorPicker), new FrameworkPropertyMetadata(Colors.Black, OnSelectedColorChanged));

        /// <summary>
        /// Raised only when the user picks a colour, not when SelectedColor is set from code or a
        /// binding, so setting both pickers from saved settings cannot write one's default back.
        /// </summary>
        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedColorChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color>), typeof(ColorPicker));

        // The hue is held by sldHue.
        private double saturation;
        private double brightness;
        // Set while the controls and SelectedColor are being brought in line, so neither side
        // answers the other's change.
        private bool updating;

        public ColorPicker()
        {
            this.InitializeComponent();
        }

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<Color> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ColorPicker)d;
            if (picker.updating) return;

            double hue;
            ColorUtils.ConvertRgbToHsv((Color)e.NewValue, out hue, out picker.saturation, out picker.brightness);
            picker.updating = true;
            picker.sldHue.Value = hue;
            picker.updating = false;
        }

        private void sldHue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!updating) Select();
        }

        private void SVArea_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SVArea.CaptureMouse();
            Pick(e.GetPosition(SVArea));
        }

        private void SVArea_MouseMove(object sender, MouseEventArgs e)
        {
            if (SVArea.IsMouseCaptured) Pick(e.GetPosition(SVArea));
        }

        private void SVArea_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SVArea.ReleaseMouseCapture();
        }

        private void Pick(Point point)
        {
            saturation = Math.Max(0, Math.Min(1, point.X / SVArea.ActualWidth));
            brightness = 1 - Math.Max(0, Math.Min(1, point.Y / SVArea.ActualHeight));
            Select();
        }

        private void Select()
        {
            Color oldColor = SelectedColor;
            updating = true;
            SelectedColor = ColorUtils.ConvertHsvToRgb(sldHue.Value, saturation, brightness);
            updating = false;
            RaiseEvent(new RoutedPropertyChangedEventArgs<Color>(oldColor, SelectedColor, SelectedColorChangedEvent));
        }
    }
}
