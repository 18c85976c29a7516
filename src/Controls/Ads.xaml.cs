/*
 * Shows an ad's content in a box, grows the box to fit it, and runs a timed countdown that closes
 * the ad unless the pointer is over it. ShowIt stores the ad data and switches State to Show.
 * ChangeState plays a sound, animates the box height and moves to the matching visual state. When
 * the Show storyboard ends, a 500 ms delay starts the countdown on pbarTime. Hiding shrinks the
 * box back to 200, then closes and releases the ad data. _adsData, _state and _isMouseOver are
 * shared by all of these handlers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Drabera.Logic;

using Microsoft.Win32;
using Microsoft.Expression.Interactivity;
using static Drabera.Logic.AdsManager;

namespace Drabera.Controls
{
    public partial class Ads : UserControl
    {

        public enum AdsState { Show, Hide }
        /// <summary>
        /// Set only by ShowIt and cleared only after the hide height animation ends. The countdown
        /// reads its Duration and the click handler reads its Link.
        /// </summary>
        private AdsData _adsData;
        /// <summary>
        /// True only while the pointer is over the box during Show. It stops HideIfElapsed, so a
        /// countdown that ends while hovered keeps the ad open until the pointer leaves.
        /// </summary>
        private bool _isMouseOver;
        public event EventHandler OnStateChanged;
        private AdsState _state;
        public AdsState State
        {
            get { return _state; }
            // Every assignment goes through ChangeState, so setting the current value again does
            // nothing.
            set { ChangeState(value); }
        }
        public Ads()
        {
            _state = AdsState.Hide;
            InitializeComponent();
            // The box starts collapsed, which matches the initial Hide state.
            this.Box.Visibility = System.Windows.Visibility.Collapsed;
        }
        public void ShowIt(AdsData adsData)
        {
            _adsData = adsData;
            this.AdsContentStack.Children.Clear();
            this.AdsContentStack.Children.Add(adsData.Content);
            // Layout is updated before the state change so that AdsContentStack.ActualHeight is
            // measured when ShowContent computes the target height.
            this.UpdateLayout();
            this.State = AdsState.Show;
        }
        private void ChangeState(AdsState newState)
        {
            // Repeating the same state replays no sound and no animation, and does not raise
            // OnStateChanged.
            if (_state == newState)
            {
                return;
            }
            _state = newState;
            // Listeners are told of the new state before any animation starts; the event args are
            // null.
            this.OnStateChanged(this, null);
            if (newState == AdsState.Show)
            {
                this.ShowContent();
                var stateName = _state.ToString();
                // Uses the first visual state group of LayoutRoot and picks the state whose name
                // equals the enum text, here "Show".
                var visualStateGroup = VisualStateUtilities.GetVisualStateGroups(this.LayoutRoot)[0] as VisualStateGroup;
                var state = visualStateGroup.States.Cast<VisualState>()
                                                   .Where(s => s.Name == stateName)
                                                   .FirstOrDefault();
                // Subscribes to the Show storyboard so the countdown starts only after the fade-in
                // finishes; the handler is taken off the storyboard before it is added, so each
                // show has exactly one.
                state.Storyboard.Completed -= ShowStoryboard_Completed;
                state.Storyboard.Completed += ShowStoryboard_Completed;
            }
            else
            {
                this.HideContent();
            }
            // The visual state name is the enum text, "Show" or "Hide"; true requests animated
            // transitions.
            VisualStateUtilities.GoToState(this.LayoutRoot, _state.ToString(), true);
        }
        private void ShowStoryboard_Completed(object sender, EventArgs e)
        {
            (sender as Clock).Completed -= ShowStoryboard_Completed;
            // The countdown starts 500 ms after the fade-in ends.
            Runtime.CallAfter(500, delegate { ShowPercentAnimation(); }, false);
        }
        private void ShowContent()
        {
            Utility.PlaySound(Config.ClickSound);
            // The target height is the content height plus 50, so a 300-high stack gives 350. If
            // the box already has that height, no animation runs.
            if (this.AdsBox.Height == this.AdsContentStack.ActualHeight + 50)
            { return; }
            // After a 10 ms delay, the height animates from 200 to the target over one second,
            // easing out.
            Runtime.CallAfter(10, delegate
            {
                var aniHeight = new DoubleAnimation(200, this.AdsContentStack.ActualHeight + 50,
                    new Duration(TimeSpan.FromSeconds(1)));
                aniHeight.EasingFunction = new CircleEase() { EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut };
                this.AdsBox.BeginAnimation(FrameworkElement.HeightProperty, aniHeight);
            });
        }
        private void HideContent()
        {
            Utility.PlaySound(Config.ClickSound);
            // Passing null removes any running countdown from pbarTime, so the bar stops when the
            // ad hides.
            this.pbarTime.BeginAnimation(Common.CircularProgressBar.PercentageProperty, null);
            Runtime.CallAfter(10, delegate
            {
                var aniHeight = new DoubleAnimation(this.AdsContentStack.ActualHeight + 50, 200,
                    new Duration(TimeSpan.FromSeconds(1)));
                // When the shrink animation finishes, AdsBox_HideCompleted closes the ad data.
                aniHeight.Completed += AdsBox_HideCompleted;
                aniHeight.EasingFunction = new CircleEase() { EasingMode = System.Windows.Media.Animation.EasingMode.EaseInOut };
                this.AdsBox.BeginAnimation(FrameworkElement.HeightProperty, aniHeight);
            });

        }
        private void AdsBox_HideCompleted(object sender, EventArgs e)
        {
            (sender as AnimationClock).Completed -= AdsBox_HideCompleted;
            // The ad data is closed and dropped only after the box has finished shrinking.
            _adsData.Close();
            _adsData = null;
        }
        private void ShowPercentAnimation()
        {
            // Fills the bar from 0 to 100 over the ad's Duration in seconds; a Duration of 15
            // gives a 15-second fill.
            var aniTime = new DoubleAnimation(0, 100d, new Duration(TimeSpan.FromSeconds(_adsData.Duration)));
            // Limiting the animation to 10 frames per second keeps redraws of the progress bar
            // low.
            Timeline.SetDesiredFrameRate(aniTime, 10);
            aniTime.Completed += aniTime_Completed;
            this.pbarTime.BeginAnimation(Drabera.Controls.Common.CircularProgressBar.PercentageProperty, aniTime);
        }
        private void aniTime_Completed(object sender, EventArgs e)
        {
            (sender as AnimationClock).Completed -= aniTime_Completed;
            HideIfElapsed();
        }
        private void HideIfElapsed()
        {
            // Both conditions must hold; if the pointer is still over the box, Box_MouseLeave
            // calls this again later.
            if (pbarTime.Percentage == 100 && !_isMouseOver)
            {
                this.State = AdsState.Hide;
            }
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.State = AdsState.Hide;
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
        private void ClickArea_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Any exception from parsing the link or starting the process is swallowed, and the ad
            // stays in its current state.
            try
            {
                Uri link;
                // Only absolute http or https links are opened and then hide the ad; any other
                // link leaves it shown.
                if (Uri.TryCreate(_adsData.Link, UriKind.Absolute, out link)
                    && (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps))
                {
                    System.Diagnostics.Process.Start(link.AbsoluteUri);
                    this.State = AdsState.Hide;
                }
            }
            catch (Exception) { }
        }
        private void Box_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover is recorded only while shown, so entering a hidden or closing box has no
            // effect.
            if (this.State == AdsState.Show)
            {
                this._isMouseOver = true;
            }
        }
        private void Box_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.State == AdsState.Show)
            {
                _isMouseOver = false;
                // If the countdown already reached 100 while the pointer was over the box, the ad
                // hides now.
                HideIfElapsed();
            }
        }
    }
}
