/*
 * Loads settings from Config into the panel's controls when the panel is shown, and writes them
 * back and saves them when it is hidden, so closing the panel is what commits edits. ChangeState
 * drives both directions: Show calls ShowFrame, which also rebuilds the account area through
 * UpdatePermissions, and Hide calls UpdateView. For a signed-in account, the state, city and
 * password edits are checked field by field and then sent through Services.TrySaveChanges, whose
 * callback is marshalled back to the UI thread. While the Waiting indicator is visible during a
 * save, logout or sync, the panel refuses to hide. Backup export and import, sync requests through
 * OnRequestSync, and link buttons complete the panel.
 */
using Microsoft.Expression.Interactivity;
using Microsoft.Win32;
using static Drabera.Controls.Rubi;
using Drabera.Data;
using Drabera.Logic;
using Drabera.Properties;
using Drabera.RubiServer;
using System;
using System.Data.Objects;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Drabera.Controls
{
    public partial class Options : UserControl
    {
        /// <summary>
        /// Raised after each real state change, with null event args.
        /// </summary>
        public event EventHandler OnStateChanged;
        /// <summary>
        /// DoSync passes a callback that hides Waiting and shows LogoutPanel again once the handler
        /// invokes it; since it sets WPF control properties, it must run on the UI thread.
        /// </summary>
        public event Action<Action> OnRequestSync;

        public enum OptionsState
        {
            Show,
            Hide
        }

        /// <summary>
        /// Entry of cbState; ToString supplies the text the combo box shows, and ID is compared
        /// with Config.Account.StateID and sent as the state when saving.
        /// </summary>
        private class StateItem
        {
            public int ID;
            public string Name;

            public override string ToString()
            {
                return Name;
            }
        }

        OptionsState _state;
        /// <summary>
        /// The setter goes through ChangeState, so setting the current value, or Hide while Waiting
        /// is visible, has no effect.
        /// </summary>
        public OptionsState State
        {
            get
            {
                return _state;
            }
            set
            {
                ChangeState(value);
            }
        }

        public Options()
        {
            // Starting as Hide lets the first Show pass the equality check in ChangeState and load
            // the form.
            _state = OptionsState.Hide;
            InitializeComponent();
            Box.Visibility = System.Windows.Visibility.Hidden;
        }

        void ChangeState(OptionsState newState)
        {
            // Hiding is refused while a request shows Waiting, so UpdateView does not run
            // mid-request and the panel stays open until the result arrives.
            if (newState == OptionsState.Hide && Waiting.Visibility == Visibility.Visible)
                return;

            // Repeated requests return here, so sounds, saving and the event happen only on a real
            // change.
            if (_state == newState)
                return;

            // Show fills the controls from Config before the visual state makes them visible; this
            // sound ignores the sounds checkbox, unlike PlayClickSound.
            if (newState == OptionsState.Show)
            {
                ShowFrame();
                Utility.PlaySound(Config.ClickSound, false);
            }
            else
            {
                // Hide closes popups, stops the speech preview and clears the backup message, then
                // UpdateView copies every control back into Config and saves.
                HideAll();

                PlayClickSound();
                Speech.SpeakAsyncCancelAll();
                lblBackupResult.Text = "";
                UpdateView();
            }

            // _state changes only after the work above; the event fires before the visual
            // transition, whose name is the enum member's text, "Show" or "Hide".
            _state = newState;
            if (OnStateChanged != null)
                OnStateChanged(this, null);

            VisualStateUtilities.GoToState(LayoutRoot, _state.ToString(), true);
        }

        public void UpdatePermissions()
        {
            // VIP accounts do not see the buy button.
            btnBuy.Visibility = (Config.Account.VIP) ? 
                Visibility.Hidden : Visibility.Visible;
            // Reset the status overlays so a reopened panel starts from the plain login or logout
            // view.
            lblSaveChangesOK.Visibility = Visibility.Hidden;
            Waiting.Visibility = Visibility.Hidden;
            Error.Visibility = Visibility.Hidden;

            LoginPanel.Visibility = (Config.Account.IsEmpty) ?
                 Visibility.Visible : Visibility.Hidden;
            LogoutPanel.Visibility = (Config.Account.IsEmpty) ? 
                Visibility.Hidden : Visibility.Visible;

            if (!Config.Account.IsEmpty)
            {
                // Cleared on every call so repeated shows do not duplicate the state list.
                cbState.Items.Clear();
                lblAccountName.Text = Config.Account.Name;
                lblAccountEmail.Text = Config.Account.Email;
                AccountRate.RatingValue = (int)Config.Account.Rate;
                // A StateID of 0 means no state is chosen yet, so a placeholder string is put
                // first.
                if (Config.Account.StateID == 0)
                    cbState.Items.Add(Properties.Resources.SelectYourStateText);
                using (RubiDB d = RubiDB.Connect())
                {
                    // Every state row is loaded, in whatever order the query returns them.
                    var query = from s in d.tblStates
                                select s;
                    foreach (Data.tblState item in query)
                    {
                        cbState.Items.Add(new StateItem
                        {
                            ID = (int)item.xID,
                            Name = item.xName
                        });
                    }
                }
                // StateID n selects index n-1, which is the nth row when no placeholder is present
                // (StateID 3 selects index 2); StateID 0 selects the placeholder at index 0.
                cbState.SelectedIndex = (Config.Account.StateID > 0) ?
                    Config.Account.StateID - 1 : 0;
                txtCity.Text = Config.Account.City;
                // Hides validation markers left over from earlier edits.
                InvalidControls();
            }
        }

        /// <summary>
        /// Closes both popups so none stay open over a hidden panel.
        /// </summary>
        void HideAll()
        {
            popupGoogleSpeechHint.IsOpen = false;
            popupPermissions.IsOpen = false;
        }

        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            State = OptionsState.Hide;
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        void ShowFrame()
        {
            UpdatePermissions();
            chkRunAtSartup.IsChecked = Config.RunAtSartup;
            chkEnableSounds.IsChecked = Config.EnableSounds;
            // cbCharMode index 0 means the hidden character and 1 to 3 mean Small, Medium and Big;
            // UpdateView applies the same mapping in reverse.
            if (Config.HiddenRubi)
                cbCharMode.SelectedIndex = 0;
            else
                switch (Config.CharacterSize)
                {
                    case RubiCharacterSize.Small:
                        cbCharMode.SelectedIndex = 1; break;
                    case RubiCharacterSize.Medium:
                        cbCharMode.SelectedIndex = 2; break;
                    case RubiCharacterSize.Big:
                        cbCharMode.SelectedIndex = 3; break;
                }
            // Called directly because cbCharMode_SelectionChanged ignores changes made before the
            // control has loaded.
            UpdateCharModePreview();
            lblVersion.Text = string.Format(Properties.Resources.RubiVersionFormat, Config.Version);

            // NextExpWait is kept in seconds but edited in minutes: 600 shows as 10, and
            // UpdateView multiplies by 60 again; integer division drops leftover seconds, so 630
            // comes back as 600.
            txtNextExpWait.Text = string.Format("{0}", Config.NextExpWait / 60);
            txtShowExpWait.Text = string.Format("{0}", Config.ShowExpWait);
            new NumericTextBox().Set(txtNextExpWait, 1, 60);
            new NumericTextBox().Set(txtShowExpWait, 10, 60);
            
            chkShowExpAtStartup.IsChecked = Config.ShowExpAtStartup;
            chkEnableSounds.IsChecked = Config.EnableSounds;
            chkAutoSpeak.IsChecked = Config.AutoSpeak;
            chkOnlyUserExp.IsChecked = Config.OnlyUserExp;
            chkUseGoogleSpeech.IsChecked = Config.UseGoogleSpeech;
            sldSpeakSpeed.Value = Config.SpeakSpeed;

            txtEnFontSize.Text = Config.EnFontSize.ToString();
            txtFaFontSize.Text = Config.FaFontSize.ToString();
            new NumericTextBox().Set(txtEnFontSize, 10, 36);
            new NumericTextBox().Set(txtFaFontSize, 10, 36);
            // The font lists are built once; later shows reuse the built lists and their current
            // selection.
            if (!cbEnFont.HasItems)
            {
                // The first entry is a plain string, not a ComboBoxItem, so when it is selected
                // UpdateView stores null as the font name.
                cbEnFont.Items.Add(Properties.Resources.DefaultFontFamily);
                cbEnFont.SelectedIndex = 0;
                cbFaFont.Items.Add(Properties.Resources.DefaultFontFamily);
                cbFaFont.SelectedIndex = 0;

                foreach (FontFamily f in Fonts.SystemFontFamilies)
                {
                    // The first family name is both the displayed text and the key compared with
                    // the saved names; if several families share a name, the last one added stays
                    // selected.
                    string name = f.FamilyNames.First().Value;
                    ComboBoxItem itemEn = new ComboBoxItem();
                    itemEn.Content = name;
                    itemEn.FontFamily = f;
                    cbEnFont.Items.Add(itemEn);
                    if (name == Config.EnFontName)
                        cbEnFont.SelectedItem = itemEn;

                    ComboBoxItem itemFa = new ComboBoxItem();
                    itemFa.Content = name;
                    itemFa.FontFamily = f;
                    cbFaFont.Items.Add(itemFa);
                    if (name == Config.FaFontName)
                        cbFaFont.SelectedItem = itemFa;
                }
            }
            // Sync is enabled only when Services.IsEmergencySyncTime is true at the moment the
            // panel is shown.
            btnSync.IsEnabled = Services.IsEmergencySyncTime;
        }

        void UpdateView()
        {
            Config.RunAtSartup = chkRunAtSartup.IsChecked.Value;
            Config.EnableSounds = chkEnableSounds.IsChecked.Value;
            // Index 0 turns the character off and leaves CharacterSize as it was.
            Config.HiddenRubi = cbCharMode.SelectedIndex == 0;
            if (!Config.HiddenRubi)
                switch (cbCharMode.SelectedIndex)
                {
                    case 1: Config.CharacterSize = RubiCharacterSize.Small; break;
                    case 2: Config.CharacterSize = RubiCharacterSize.Medium; break;
                    case 3: Config.CharacterSize = RubiCharacterSize.Big; break;
                }

            // Minutes are converted back to seconds; text that is not an integer makes int.Parse
            // throw, ending the method before Config.Save.
            Config.NextExpWait = int.Parse(txtNextExpWait.Text) * 60;
            Config.ShowExpWait = int.Parse(txtShowExpWait.Text);
            Config.ShowExpAtStartup = chkShowExpAtStartup.IsChecked.Value;
            Config.AutoSpeak = chkAutoSpeak.IsChecked.Value;
            Config.OnlyUserExp = chkOnlyUserExp.IsChecked.Value;
            Config.UseGoogleSpeech = chkUseGoogleSpeech.IsChecked.Value;
            Config.SpeakSpeed = (int)sldSpeakSpeed.Value;
            // The as-cast yields null for the default string entry, which is stored as a null font
            // name.
            ComboBoxItem enFontItem = cbEnFont.SelectedItem as ComboBoxItem;
            ComboBoxItem faFontItem = cbFaFont.SelectedItem as ComboBoxItem;
            Config.EnFontName = (enFontItem == null) ? null :
                    enFontItem.Content.ToString();
            Config.FaFontName = (faFontItem == null) ? null :
                    faFontItem.Content.ToString();
            Config.EnFontSize = int.Parse(txtEnFontSize.Text);
            Config.FaFontSize = int.Parse(txtFaFontSize.Text);
            Config.Save();
        }

        void Robi_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Marks the right-click handled so it does not reach handlers further up the tree.
            e.Handled = true;
        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            PlayClickSound();
            new LoginWindow().ShowDialog();
        }

        void cbEnFont_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        void cbFaFont_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        void cbCharMode_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Ignores selection events raised while the XAML is still loading.
            if (!this.IsLoaded)
                return;
            UpdateCharModePreview();
        }

        void UpdateCharModePreview()
        {
            // Indexes follow the cbCharMode mapping; any other index, such as -1, leaves the
            // preview unchanged.
            switch (cbCharMode.SelectedIndex)
            {
                case 0://hide
                    imgCharModePreview.Source = new BitmapImage(new Uri("pack://application:,,,/Drabera;component/Images/Characters/Hide/0.png", UriKind.RelativeOrAbsolute));
                    break;
                case 1://small
                    imgCharModePreview.Source = new BitmapImage(new Uri("pack://application:,,,/Drabera;component/Images/Characters/Normal/0.png", UriKind.RelativeOrAbsolute));
                    break;
                case 2://medium
                    imgCharModePreview.Source = new BitmapImage(new Uri("pack://application:,,,/Drabera;component/Images/Characters/Normal/3_0.png", UriKind.RelativeOrAbsolute));
                    break;
                case 3://big
                    imgCharModePreview.Source = new BitmapImage(new Uri("pack://application:,,,/Drabera;component/Images/Characters/Normal/6_5.png", UriKind.RelativeOrAbsolute));
                    break;
            }
        }

        void sldSpeakSpeed_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Cancels any speech in progress, applies the slider rate and speaks sample text so
            // the new speed is heard on release; Config.SpeakSpeed is only updated when the panel
            // hides.
            Speech.SpeakAsyncCancelAll();
            Speech.Rate = (int)sldSpeakSpeed.Value;
            Speech.SpeakAsync(Properties.Resources.AppDescription);
        }

        void btnExportBackup_Click(object sender, RoutedEventArgs e)
        {
            PlayClickSound();
            using (var dlg = new System.Windows.Forms.SaveFileDialog())
            {
                // The suggested file name uses the date from Utility.GregorianToJalaliDate, with
                // slashes replaced by dashes since file names cannot contain them.
                Utility.PDateTimeData d = Utility.GregorianToJalaliDate(DateTime.Now);
                dlg.FileName = "Rubi-Backup-" + d.ShortDate.Replace("/", "-") + ".zip";
                dlg.Filter = "فایل Zip|*.zip";
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // BackupManager.BackupNow reports success as a bool; the success message
                    // includes the chosen path.
                    bool succeed = BackupManager.BackupNow(dlg.FileName);
                    if (succeed)
                        lblBackupResult.Text = "پشتیبان با موفقیت ساخته شد:" + dlg.FileName;
                    else
                        lblBackupResult.Text = "شروع به ساخت پشتیبان جدید با شکست مواجه شد!";
                }
            }
        }

        void btnImportBackup_Click(object sender, RoutedEventArgs e)
        {
            PlayClickSound();
            using (var dlg = new System.Windows.Forms.OpenFileDialog())
            {
                dlg.Filter = "فایل Zip|*.zip";
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The result is a count of restored items; zero or less is shown as a failure.
                    int result = BackupManager.ImportBackup(dlg.FileName);
                    if (result > 0)
                        lblBackupResult.Text = string.Format("تعداد {0} عبارت از پشتیبان بازگردانده شد!", result);
                    else
                        lblBackupResult.Text = "خطا در بازگردانی پشتیبان!";
                }
            }
        }

        /// <summary>
        /// Reads the checkbox rather than Config.EnableSounds, so an unsaved toggle takes effect at
        /// once.
        /// </summary>
        private void PlayClickSound()
        {
            if (chkEnableSounds.IsChecked.Value)
                Utility.PlaySound(Config.ClickSound, true);
        }

        /// <summary>
        /// Each link handler plays the click sound and opens a fixed address through
        /// Utility.OpenUrl.
        /// </summary>
        private void lblRubiWebsite_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PlayClickSound();
            Utility.OpenUrl("http://LanriRio.blogfa.com");
        }

        private void lblRubiEmail_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PlayClickSound();
            Utility.OpenUrl("mailto:LanriRio@gmail.com");
        }

        private void btnGplus_Click(object sender, RoutedEventArgs e)
        {
            PlayClickSound();
            Utility.OpenUrl("https://plus.google.com/u/0/104501534002108402696");
        }

        private void btnFacebook_Click(object sender, RoutedEventArgs e)
        {
            PlayClickSound();
            Utility.OpenUrl("https://www.facebook.com/LanriRio");
        }

        private void TabOptions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips the sound for the tab selection made while loading.
            if(!IsLoaded)
                return;
            PlayClickSound();
        }

        /// <summary>
        /// Saving happens only after every field passes validation and something has actually
        /// changed.
        /// </summary>
        private void btnSaveChanges_Click(object sender, RoutedEventArgs e)
        {
            Utility.PlaySound(Config.ClickSound, false);
            if (!IsFormValidAll())
                return;

            DoSaveChanges();
        }

        private void InvalidControls()
        {
            // Hides all three markers without running any check.
            invalidState.Visibility = Visibility.Hidden;
            invalidCity.Visibility = Visibility.Hidden;
            invalidNewPass.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The tag picks the field to check and updates its marker; a null or unknown tag touches
        /// nothing and returns false. An empty password means keep the current one, so "" is valid
        /// and "abc" is not.
        /// </summary>
        private bool IsFormValid(string tag = null)
        {
            bool valid = false;
            switch (tag)
            {
                case "cbState":
                    valid = cbState.SelectedItem is StateItem;
                    invalidState.Visibility = (valid) ? Visibility.Hidden : Visibility.Visible;
                    break;
                case "City":
                    valid = txtCity.Text.Length > 0;
                    invalidCity.Visibility = (valid) ? Visibility.Hidden : Visibility.Visible;
                    break;
                case "NewPass":
                    valid = txtPassword.Password.Length == 0 || txtPassword.Password.Length >= 6;
                    invalidNewPass.Visibility = (valid) ? Visibility.Hidden : Visibility.Visible;
                    break;
            }
            return valid;
        }
        /// <summary>
        /// A change is a state differing from the account's, a city differing from it, or any new
        /// password typed; with the placeholder selected the state counts as unchanged.
        /// </summary>
        private bool DoIHaveAnyChanges()
        {
            bool changed = false;
            StateItem item = cbState.SelectedItem as StateItem;
            if (item != null && Config.Account.StateID != item.ID)
                changed = true;
            if (txtCity.Text != Config.Account.City)
                changed = true;
            if (txtPassword.Password.Length > 0)
                changed = true;
            return changed;
        }
        /// <summary>
        /// Fields are checked in order and the first invalid one gets focus; with no changes it
        /// returns false silently and nothing is sent.
        /// </summary>
        private bool IsFormValidAll()
        {
            if (!IsFormValid("cbState"))
            {
                cbState.Focus();
                return false;
            }
            if (!IsFormValid("City"))
            {
                txtCity.Focus();
                return false;
            }
            if (!IsFormValid("NewPass"))
            {
                txtPassword.Focus();
                return false;
            }
            if (!DoIHaveAnyChanges())
                return false;

            return true;
        }

        private void DoSaveChanges()
        {
            lblSaveChangesOK.Visibility = Visibility.Hidden;
            LogoutPanel.Visibility = Visibility.Hidden;
            Error.Visibility = Visibility.Hidden;
            // Showing Waiting also blocks ChangeState from hiding the panel until the result
            // arrives.
            Waiting.Visibility = Visibility.Visible;

            // IsFormValidAll has already required a StateItem selection, so the as-cast yields an
            // item here.
            int state = (cbState.SelectedItem as StateItem).ID;
            // Sends the stored credentials with the edits; the password box is passed as is, empty
            // when no new password was typed. The callback goes through Dispatcher.BeginInvoke so
            // SaveChangesCompleted updates controls on the UI thread.
            Services.TrySaveChanges(Config.Account.Email, Config.Account.Password,
                Config.Account.Gender, Config.Account.Name, state, txtCity.Text, txtPassword.Password,
                result =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        SaveChangesCompleted(result);
                    }));
                });
        }

        /// <summary>
        /// Each failure status sets a resource message, while Succeed and any status not listed
        /// leave the label empty, and that emptiness alone decides whether the save is shown as
        /// successful.
        /// </summary>
        void SaveChangesCompleted(ResultStatus result)
        {
            lblSendError.Text = "";
            switch (result)
            {
                case ResultStatus.IllegalUse:
                    lblSendError.Text = Properties.Resources.IllegalUseError;
                    break;
                case ResultStatus.RequestRejected:
                    lblSendError.Text = Properties.Resources.TryLaterError;
                    break;
                case ResultStatus.ServerError:
                    lblSendError.Text = Properties.Resources.ServerError;
                    break;
                case ResultStatus.ConnectFailure:
                    lblSendError.Text = Properties.Resources.ConnectToInternetError;
                    break;
                case ResultStatus.Succeed:
                    break;
            }

            // Waiting is hidden in both outcomes, so the panel can be closed again.
            Waiting.Visibility = Visibility.Hidden;
            if (string.IsNullOrEmpty(lblSendError.Text))
            {
                lblSaveChangesOK.Visibility = Visibility.Visible;
                LogoutPanel.Visibility = Visibility.Visible;
            }
            else
            {
                Utility.PlaySound(Config.WarningSound, false);
                Error.Visibility = Visibility.Visible;
            }
        }

        private void btnLogout_Click(object sender, RoutedEventArgs e)
        {
            Utility.PlaySound(Config.ClickSound, false);
            LogoutPanel.Visibility = Visibility.Hidden;
            Waiting.Visibility = Visibility.Visible;

            // DoLogout runs after 500 ms through Runtime.CallAfter; meanwhile Waiting is visible,
            // so the panel cannot be hidden.
            int timeout = 500;
            Runtime.CallAfter(timeout, () =>
            {
                DoLogout();
            }, false);
        }

        /// <summary>
        /// Dismisses the error and returns to the account panel without sending again.
        /// </summary>
        private void btnRetry_Click(object sender, RoutedEventArgs e)
        {
            Utility.PlaySound(Config.ClickSound, false);
            Error.Visibility = Visibility.Hidden;
            LogoutPanel.Visibility = Visibility.Visible;
        }

        static void DoLogout()
        {
            Config.Logout();
        }

        /// <summary>
        /// Each field is checked again as it changes, so its marker follows the user's edits.
        /// </summary>
        private void cbState_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IsFormValid("cbState");
        }

        private void txtCity_TextChanged(object sender, TextChangedEventArgs e)
        {
            IsFormValid("City");
        }

        private void txtPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            IsFormValid("NewPass");
        }

        /// <summary>
        /// The checkboxes and labels reflect the account's current permissions; HideAll closes this
        /// popup when the panel hides.
        /// </summary>
        private void btnPermissions_Click(object sender, RoutedEventArgs e)
        {
            Utility.PlaySound(Config.ClickSound, false);
            chkAllowRate.IsChecked = Config.Account.AllowRate;
            chkAllowReview.IsChecked = Config.Account.AllowReview;
            chkAllowUpgrade.IsChecked = Config.Account.AllowUpgrade;
            lblAllowRate.Text = (Config.Account.AllowRate) ?
                Properties.Resources.AllowForCharacterText : Properties.Resources.NotAllowForCharacterText;
            lblAllowReview.Text = (Config.Account.AllowReview) ?
                Properties.Resources.AllowForCharacterText : Properties.Resources.NotAllowForCharacterText;
            lblAllowUpgrade.Text = (Config.Account.AllowUpgrade) ?
                Properties.Resources.AllowForCharacterText : Properties.Resources.NotAllowForCharacterText;
            popupPermissions.IsOpen = true;
        }

        /// <summary>
        /// Sync stays disabled for the rest of this showing, because only ShowFrame sets
        /// btnSync.IsEnabled again; the callback restores the account panel but not the sync
        /// button.
        /// </summary>
        void DoSync()
        {
            btnSync.IsEnabled = false;
            lblSaveChangesOK.Visibility = Visibility.Hidden;
            LogoutPanel.Visibility = Visibility.Hidden;
            Waiting.Visibility = Visibility.Visible;
            OnRequestSync(() =>
            {
                Waiting.Visibility = Visibility.Hidden;
                LogoutPanel.Visibility = Visibility.Visible;
            });
        }

        private void btnSync_Click(object sender, RoutedEventArgs e)
        {
            DoSync();
        }

        /// <summary>
        /// Opens the purchase page with the click sound.
        /// </summary>
        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            PlayClickSound();
            Utility.OpenUrl("http://TeleRubi.appspot.com/?mod=user&act=sendcash");
        }
    }
}
