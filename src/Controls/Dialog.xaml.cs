/*
 * Shows a message box with optional Yes/No buttons and reports the answer to a callback when it
 * closes. ShowDialog stores the message, callback and alarm flag, then switches State to Show.
 * Showing plays an alarm or alert sound and animates the box height. It also starts a timer thread
 * that hides the dialog after Config.DialogTimeOut seconds. Any hide, whether from a button, the
 * close button or the timeout, calls the callback with _result, which is true only after Yes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Speech.Synthesis;

using Microsoft.Expression.Interactivity;
using Drabera.Logic;

namespace Drabera.Controls
{
    public partial class Dialog : UserControl
    {
        public enum DialogState { Show, Hide }
        public event EventHandler OnStateChanged;

        private bool _isAlarm;
        /// <summary>
        /// Reset to false on every ShowDialog and set true only by btnYes, so No, the close button
        /// and the timeout all report false.
        /// </summary>
        private bool _result;
        private Action<bool> _callback;
        /// <summary>
        /// Holds the thread returned by Runtime.CallAfter for the auto-hide timer, so the next show
        /// can stop an earlier timer.
        /// </summary>
        private System.Threading.Thread _timeoutThread; 

        private DialogState _state;
        public DialogState State
        {
            get { return _state; }
            set { ChangeState(value); }
        }

        public Dialog()
        {
            _state = DialogState.Hide;
            InitializeComponent();
            this.Box.Visibility = System.Windows.Visibility.Collapsed;
        }
        public void ShowDialog(string msg, Action<bool> callback,bool alarm)
        {
            _isAlarm = alarm;
            _result = false;
            // The text starts with a tab. UpdateLayout measures MessageStack so that ShowContent
            // can size the box.
            this.txtMsg.Text = "\t" + msg;
            this.UpdateLayout();

            _callback = callback;
            // With no callback, the Yes and No buttons are hidden but still take up layout space.
            this.btnYes.Visibility = _callback == null ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
            this.btnNo.Visibility = this.btnYes.Visibility;
            this.State = DialogState.Show;
        }
        private void ChangeState(DialogState newState)
        {
            if (_state == newState)
            { return; }
            // The callback runs before _state changes, so code inside it still sees State as Show.
            if (newState == DialogState.Hide && _callback != null)
            {
                _callback(_result);
            }
            _state = newState;
            this.OnStateChanged(this, null);
            if (newState == DialogState.Show)
            {
                ShowContent();
            }
            else
            {
                HideContent();
            }
            VisualStateUtilities.GoToState(this.LayoutRoot, _state.ToString(), true);
        }
        private void ShowContent()
        {
            if (_isAlarm)
            {
                Utility.PlaySound(Config.CalendarAlarm);
            }
            else
            {
                Utility.PlaySound(Config.AlertSound);
            }
            // A timer left from an earlier show is aborted if it is still running, so it cannot
            // hide this new dialog early; errors from Abort are ignored.
            if (_timeoutThread != null)
            {
                try
                {
                    if (_timeoutThread.IsAlive)
                    {
                        _timeoutThread.Abort();
                        _timeoutThread = null;
                    }
                }
                catch
                { }
                _timeoutThread = null;
            }

            // The timeout is given in seconds, so 10 becomes 10000 ms. The check avoids hiding
            // again, and calling the callback again, if the dialog is already hidden.
            _timeoutThread = Runtime.CallAfter(Config.DialogTimeOut * 1000, delegate
            {
                if (this.State != DialogState.Hide)
                {
                    this.State = DialogState.Hide;
                }
            });
            // The box height is the message height plus 36 plus 58. LineStart shows only if that
            // total is at most 500: a 400-high message gives 494 and shows it, while 420 gives 514
            // and hides it.
            this.LineStart.Visibility = (this.MessageStack.ActualHeight + 36 + 58) <= 500 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;

           
                // If the box already has the target height, no grow animation runs.
                if (this.DialogBox.Height == (this.MessageStack.ActualHeight + 36 + 58)) { return; }
                Runtime.CallAfter(10, delegate
                {
                    var aniHeight = new DoubleAnimation(200, this.MessageStack.ActualHeight + 36 + 58,
                        new Duration(TimeSpan.FromSeconds(1)));
                    aniHeight.EasingFunction = new CircleEase() { EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut };
                    this.DialogBox.BeginAnimation(FrameworkElement.HeightProperty, aniHeight);
                });

        }
        private void HideContent()
        {
            Utility.PlaySound(Config.ClickSound);
            Runtime.CallAfter(10, delegate
            {
                // Shrinks from the current message-based height back to 200 over one second,
                // easing in and out.
                var aniHeight = new DoubleAnimation(this.MessageStack.ActualHeight + 36 + 58, 200,
                    new Duration(TimeSpan.FromSeconds(1)));
                aniHeight.EasingFunction = new CircleEase() { EasingMode = System.Windows.Media.Animation.EasingMode.EaseInOut };
                this.DialogBox.BeginAnimation(FrameworkElement.HeightProperty, aniHeight);
            });
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.State = DialogState.Hide;
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            this.State = DialogState.Hide;
        }
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            // _result is set before hiding so that the callback receives true.
            _result = true;
            this.State = DialogState.Hide;
        }
    }
}
