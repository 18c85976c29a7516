/*
 * A user control that shows a software update with a progress bar, an error label and a details
 * label. UpdateNow stores the target version and URL and switches to Show. When the Show
 * storyboard finishes, UpdateManager downloads the update. Its progress, success and failure
 * events then drive the control's labels and visual state. On success the patcher starts after two
 * seconds and the application ends.
 */
namespace Drabera.Controls
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Diagnostics;
    using System.Windows.Controls.Primitives;

    using Drabera.Logic;
    using Drabera.Properties;
    using System.Windows.Media.Animation;
    using Microsoft.Expression.Interactivity.Core;
    using Microsoft.Expression.Interactivity;

    /// <summary>
    /// Interaction logic for Updater.xaml
    /// </summary>
    public partial class Updater : UserControl
    {
        /// <summary>
        /// Set by UpdateNow and read only when the Show storyboard completes, where they are passed
        /// to UpdateManager.UpdateNow.
        /// </summary>
        private float updateVersion;
        private string updateUrl;

        /// <summary>
        /// Each member's name is also the name of the visual state that UpdateState goes to. The
        /// first visual state group of LayoutRoot needs states with these names.
        /// </summary>
        public enum UpdaterState
        {
            Show,
            Hide,
            Succeed,
            Failed
        }

        public event EventHandler OnStateChanged;

        #region Constructor And Des-tructors
        
        public Updater()
        {
            // Set before InitializeComponent, so the first State assignment to Show counts as a
            // change.
            m_UpdateState = UpdaterState.Hide;
            InitializeComponent();

            Box.Visibility = Visibility.Hidden;

            // These handlers are attached to UpdateManager's static events. They are called for
            // every update that UpdateManager runs.
            UpdateManager.OnUpdateProgress += OnUpdateProgress;
            UpdateManager.OnUpdateSucceed += OnUpdateSucceed;
            UpdateManager.OnUpdateFailed += OnUpdateFailed;
        }

        #endregion

        #region Update Events

        private void RunPatcher(string patchFilename)
        {
            try
            {
                // The path is quoted, so a folder with spaces stays one argument.
                var startInfo = new ProcessStartInfo(patchFilename,
                    "--restart \"" + AppDomain.CurrentDomain.BaseDirectory + "Drabera.exe\" --cleanup --update-finished");

                startInfo.UseShellExecute = false;
                // With UseShellExecute false, the file name is started as an executable directly.
                Process.Start(startInfo);
            }
            catch
            {
                // The patcher did not start: the failure is shown and the program keeps running.
                OnUpdateFailed(false);
                return;
            }
            // Runs only after the patcher started without throwing.
            App.End();
        }

        private void OnUpdateFailed(bool connectionError)
        {
            Utility.PlaySound(Config.WarningSound);
            // A connection error shows the localized resource text; any other failure shows a
            // fixed message.
            lblError.Text = connectionError ? Drabera.Properties.Resources.ConnectToInternetError : "خطا در بروز رسانی";
            lblDetails.Text = string.Empty;
            State = UpdaterState.Failed;
        }

        private void OnUpdateSucceed(string patchFilename)
        {
            lblDetails.Text = string.Empty;
            State = UpdaterState.Succeed;
            // Succeed keeps the panel visible for 2000 ms before the patcher is run.
            Runtime.CallAfter(2000, () => { RunPatcher(patchFilename); });
        }

        private bool OnUpdateProgress(int percent, string details)
        {
            // Succeed and Failed read as Show, so progress is still applied in those states. Only
            // a hidden updater rejects it with false.
            if (State == UpdaterState.Hide)
                return false;

            pBar.Value = percent;
            if (!string.IsNullOrEmpty(details))
                lblDetails.Text = details;

            return true;
        }

        public void UpdateNow(float targetVersion, string downloadUrl)
        {
            this.updateVersion = targetVersion;
            this.updateUrl = downloadUrl;

            pBar.Value = 0;
            lblDetails.Text = string.Empty;
            // If the raw state is already Show, nothing happens and no new download starts. From
            // Succeed or Failed, the change goes through.
            State = UpdaterState.Show;
        }

        #endregion Update Events

        public UpdaterState State
        {
            get
            {
                // Callers see Succeed and Failed as Show, because the panel stays visible in both.
                // UpdateState compares against the raw field instead.
                if (m_UpdateState == UpdaterState.Succeed || m_UpdateState == UpdaterState.Failed)
                    return UpdaterState.Show;
                else
                    return m_UpdateState;
            }

            set
            {
                UpdateState(value);
            }
        }

        private UpdaterState m_UpdateState;
        private void UpdateState(UpdaterState value)
        {
            // A repeated value is ignored, so it raises no event, plays no sound and starts no
            // animation.
            if (m_UpdateState == value)
                return;

            m_UpdateState = value;
            OnStateChanged(this, null);

            if (value == UpdaterState.Show)
            {
                Utility.PlaySound(Config.ClickSound);
                var stateName = m_UpdateState.ToString();
                // Looks up the visual state named "Show" in the first group. The download begins
                // when this state's storyboard completes, not right away.
                var group = VisualStateUtilities.GetVisualStateGroups(LayoutRoot)[0] as VisualStateGroup;
                var state = group.States.Cast<VisualState>().Where(s => s.Name == stateName).FirstOrDefault();
                // The handler is taken off the storyboard before it is added, so the download
                // starts once per Show however often the updater is shown.
                state.Storyboard.Completed -= Storyboard_Completed;
                state.Storyboard.Completed += Storyboard_Completed;

            }
            else if (value == UpdaterState.Hide)
            {
                Utility.PlaySound(Config.ClickSound);
            }

            // The transition is animated, which is why the storyboard's Completed event fires
            // after the animation.
            VisualStateUtilities.GoToState(LayoutRoot, m_UpdateState.ToString(), true);
        }

        private void Storyboard_Completed(object sender, EventArgs e)
        {
            (sender as Clock).Completed -= Storyboard_Completed;
            // Starts the download with the values that the last UpdateNow stored.
            UpdateManager.UpdateNow(updateVersion, updateUrl);
        }

        #region Header Buttons Events

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Close and Cancel both only hide the panel.
            State = UpdaterState.Hide;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            State = UpdaterState.Hide;
        }

        #endregion Header Buttons Events
    }
}
