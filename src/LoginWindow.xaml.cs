/*
 * Runs a login and registration dialog by moving LayoutRoot between the named visual states Login,
 * Register, WaitingState, ErrorState and RegOKState. The login and continue buttons validate their
 * fields, switch to WaitingState and call Services with a callback. That callback is passed
 * through Dispatcher.BeginInvoke into ShowLoginResult. The registerMode flag is set by the
 * register button and cleared by Reset. It decides whether success shows the registration
 * confirmation or sets DialogResult to true, and which form Retry returns to. Each field is
 * validated both on submit and on every edit, which toggles its invalid marker.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Expression.Interactivity;

using Drabera.Logic;
using RubiServer = Drabera.RubiServer;

namespace Drabera
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// Becomes true in btnRegister_Click and false only in Reset, so Retry after a failed
        /// registration still returns to the Register state; ShowLoginResult reads it to pick
        /// RegOKState over DialogResult.
        /// </summary>
        private bool registerMode;

        public LoginWindow()
        {
            InitializeComponent();

            // The "fly" storyboard comes from the window's own resources and is started before the
            // initial visual state is applied.
            var fly = this.Resources["fly"] as Storyboard;
            fly.Begin();
            // From the third run onward (RunCount 3 or more), the storyboard is moved to 27
            // seconds so the part before that point is not replayed.
            if (Config.RunCount > 2)
            {
                fly.Seek(new TimeSpan(0, 0, 0, 27, 000));
            }

            VisualStateUtilities.GoToState(LayoutRoot, "Login", true);
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus is requested through Runtime.CallAfter with 250 and this window's Dispatcher;
            // every state change in this class that moves focus uses the same call.
            Runtime.CallAfter(250, () => txtLoginEmail.Focus(), this.Dispatcher);
        }

        // ************* Login Button ***************

        void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            Utility.PlaySound(Config.ClickSound, false);

            if (!ValidateLoginForm())
            {
                return;
            }

            // WaitingState stays up until ShowLoginResult replaces it with ErrorState or
            // RegOKState, or sets DialogResult.
            VisualStateUtilities.GoToState(LayoutRoot, "WaitingState", true);
            Services.TryLogin(txtLoginEmail.Text, txtLoginPassword.Password, result =>
            {
                // BeginInvoke queues ShowLoginResult on the window's Dispatcher, so it touches the
                // controls on the UI thread whichever thread invokes the callback.
                Dispatcher.BeginInvoke(new Action(() => 
                {
                    this.ShowLoginResult(result);
                }));
            });
        }

        private void ShowLoginResult(RubiServer.ResultStatus status)
        {
            // Clearing first makes lblError.Text the failure flag: only the listed error statuses
            // fill it, so Succeed and any unlisted status leave it empty and take the success path
            // below.
            lblError.Text = "";

            switch(status)
            {
                case RubiServer.ResultStatus.LoginFailed:
                    lblError.Text = Properties.Resources.LoginFailedError;
                    break;
                case RubiServer.ResultStatus.RegisterFailed:
                    lblError.Text = Properties.Resources.RegisterFailedError;
                    break;
                case RubiServer.ResultStatus.EmailExist:
                    lblError.Text = Properties.Resources.EmailExistError;
                    break;
                case RubiServer.ResultStatus.IllegalUse:
                    lblError.Text = Properties.Resources.IllegalUseError;
                    break;
                case RubiServer.ResultStatus.RequestRejected:
                    lblError.Text = Properties.Resources.TryLaterError;
                    break;
                case RubiServer.ResultStatus.ServerError:
                    lblError.Text = Properties.Resources.ServerError;
                    break;
                case RubiServer.ResultStatus.ConnectFailure:
                    lblError.Text = Properties.Resources.ConnectToInternetError;
                    break;
                case RubiServer.ResultStatus.Succeed:
                default:
                    break;
            }

            if (!String.IsNullOrEmpty(lblError.Text))
            {
                Utility.PlaySound(Config.WarningSound, false);

                // On the first two runs the demystify4 storyboard is moved to 27.5 seconds before
                // the error state is shown.
                if (Config.RunCount <= 2)
                {
                    var demystify4  = this.Resources["demystify4"] as Storyboard;
                    demystify4 .Seek(new TimeSpan(0, 0, 0, 27, 500));
                }

                // registerMode is left as it is here, so btnRetry_Click can send the user back to
                // the form that failed.
                VisualStateUtilities.GoToState(LayoutRoot, "ErrorState", true);
                return;
            }
            
            if(registerMode)
            {
                Utility.PlaySound(Config.AlertSound, false);

                // Show Register OK
                string gender = cbGender.SelectedIndex == 0 ? Properties.Resources.Mr : Properties.Resources.Mrs;
                // Index 0 gives the Mr prefix and any other index gives Mrs; the prefix is joined
                // to the typed name with no separator added here.
                string name = gender + txtRegName.Text;
                // The combined name is passed as the single argument to the RegisterOkMsg format
                // string, after a fixed leading character and a space.
                lblRegOK.Text = "\xf0f1 " + String.Format(Properties.Resources.RegisterOkMsg, name);
                VisualStateUtilities.GoToState(LayoutRoot, "RegOKState", true);
                return;
            }
            // Only a successful login reaches this line, because a successful registration
            // returned above to show RegOKState.
            this.DialogResult = true;
        }

        void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            Utility.PlaySound(Config.ClickSound, false);

            // Switch to Register Mode
            registerMode = true;
            // registerMode is set before the state change, so a later result or Retry is handled
            // as a registration.
            VisualStateUtilities.GoToState(LayoutRoot, "Register", true);
            Runtime.CallAfter(250, () => txtRegName.Focus(), this.Dispatcher);
        }

        // ************* Register Button ***************

        void btnContinue_Click(object sender, RoutedEventArgs e)
        {
            Utility.PlaySound(Config.ClickSound, false);

            if (!ValidateRegisterForm())
            {
                return;
            }

            VisualStateUtilities.GoToState(LayoutRoot, "WaitingState", true);
            // The gender flag is SelectedIndex > 0: index 0 sends false and index 1 sends true.
            // The result goes to the same ShowLoginResult as a login.
            Services.TryRegister(
                txtRegEmail.Text,
                txtRegPassword.Password,
                cbGender.SelectedIndex > 0,
                txtRegName.Text,
                 result =>
                {
                    Dispatcher.BeginInvoke(new Action(() => this.ShowLoginResult(result)));
                });
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Utility.PlaySound(Config.ClickSound, false);
            // Reset clears registerMode and every field before the Login state is shown, so the
            // next success is treated as a login.
            Reset();

            // Switch to Login Mode
            VisualStateUtilities.GoToState(LayoutRoot, "Login", true);
            Runtime.CallAfter(250, () => txtLoginEmail.Focus(), this.Dispatcher);
        }

        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }


        void cbGender_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes raised before the window has loaded are ignored, so Women and
            // txtRegName are only touched once the window is up.
            if (!this.IsLoaded) return;

            // Women is visible only for index 1; every other index hides it.
            this.Women.Visibility = cbGender.SelectedIndex == 1 ? Visibility.Visible : Visibility.Hidden;
            txtRegName.Focus();
        }

        void btnRetry_Click(object sender, RoutedEventArgs e)
        {
            Utility.PlaySound(Config.ClickSound, false);
            // Reached after ErrorState; the form's contents are kept so the user can correct them
            // and submit again.
            if (registerMode)
            {
                VisualStateUtilities.GoToState(LayoutRoot, "Register", true);
                Runtime.CallAfter(250, () => txtRegName.Focus(), this.Dispatcher);
            }
            else
            {
                VisualStateUtilities.GoToState(LayoutRoot, "Login", true);
                Runtime.CallAfter(250, () => txtLoginEmail.Focus(), this.Dispatcher);
            }
        }

        void btnLoginAgain_Click(object sender, RoutedEventArgs e)
        {
            Utility.PlaySound(Config.ClickSound, false);
            Reset();

            // Switch to Login Mode
            VisualStateUtilities.GoToState(LayoutRoot, "Login", true);
            Runtime.CallAfter(250, () => txtLoginEmail.Focus(), this.Dispatcher);
        }

        /// <summary>
        /// Reset all input fileds to default values.
        /// </summary>
        private void Reset()
        {
            this.registerMode = false;

            txtLoginEmail.Text = "";
            txtLoginPassword.Password = "";

            cbGender.SelectedIndex = 0;
            txtRegName.Text = "";
            txtRegEmail.Text = "";
            txtRegPassword.Password = "";
            txtRegRePassword.Password = "";

            // The markers are hidden after the fields are cleared because clearing raises the
            // change handlers, whose Validate calls would show markers for the now empty inputs.
            this.invalidLoginEmail.Visibility = Visibility.Hidden;
            this.invalidLoginPass.Visibility = Visibility.Hidden;
            this.invalidRegName.Visibility = Visibility.Hidden;
            this.invalidRegEmail.Visibility = Visibility.Hidden;
            this.invalidRegPass.Visibility = Visibility.Hidden;
            this.invalidRegRePass.Visibility = Visibility.Hidden;
        }

        private bool ValidateLoginForm()
        {
            // Fields are checked in order and the first failure takes focus and returns; later
            // fields are not checked, so their markers keep their previous state.
            if (!Validate("loginEmail")) 
            {
                this.txtLoginEmail.Focus();
                return false;
            }

            if (!Validate("loginPass"))
            {
                this.txtLoginPassword.Focus();
                return false;
            }

            return true;
        }

        private bool ValidateRegisterForm()
        {
            // The order is name, email, password, then confirmation; for example, an empty name
            // stops here even if the email is also invalid.
            if (!Validate("regName"))
            {
                this.txtRegName.Focus();
                return false;
            }

            if (!Validate("regEmail"))
            {
                this.txtRegEmail.Focus();
                return false;
            }

            if (!Validate("regPass"))
            {
                this.txtRegPassword.Focus();
                return false;
            }

            if (!Validate("regRepass"))
            {
                this.txtRegRePassword.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validate input fields
        /// </summary>
        /// <param name="field">Defines what field you want to validate</param>
        /// <returns>true if OK otherwise false</returns>
        private bool Validate(string field)
        {
            // An unrecognised field name matches no case and returns false without changing any
            // marker.
            bool ok = false;
            switch (field)
            {
                case "loginEmail":
                    ok = Utility.IsValidEmailAddress(txtLoginEmail.Text);
                    invalidLoginEmail.Visibility = ok ? Visibility.Hidden : Visibility.Visible;
                    break;

                case "loginPass":
                    // The password must have at least six characters: five fails and six passes.
                    ok = (txtLoginPassword.Password.Length >= 6);
                    invalidLoginPass.Visibility = ok ? Visibility.Hidden : Visibility.Visible;
                    break;

                case "regName":
                    ok = (txtRegName.Text.Length > 0);
                    invalidRegName.Visibility = ok ? Visibility.Hidden : Visibility.Visible;
                    break;

                case "regEmail":
                    ok = Utility.IsValidEmailAddress(txtRegEmail.Text);
                    invalidRegEmail.Visibility = ok ? Visibility.Hidden : Visibility.Visible;
                    break;

                case "regPass":
                    ok = (txtRegPassword.Password.Length >= 6);
                    invalidRegPass.Visibility = ok ? Visibility.Hidden : Visibility.Visible;
                    break;

                case "regRepass":
                    // The confirmation is compared with the current password only when regRepass
                    // is validated, so editing the password alone does not update this marker
                    // until Continue is pressed.
                    ok = (txtRegRePassword.Password == txtRegPassword.Password);
                    invalidRegRePass.Visibility = ok ? Visibility.Hidden : Visibility.Visible;
                    break;
            }
            return ok;
        }

        // Send valid status when text changed
        void loginEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Live validation shows or hides a field's marker while the user types but never moves
            // focus; only the submit path does that.
            Validate("loginEmail");
        }

        void loginPass_PasswordChanged(object sender, RoutedEventArgs e)
        {
            Validate("loginPass");
        }

        void regName_TextChanged(object sender, TextChangedEventArgs e)
        {
            Validate("regName");
        }

        void regEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            Validate("regEmail");
        }

        void regPass_PasswordChanged(object sender, RoutedEventArgs e)
        {
            Validate("regPass");
        }

        void regRepass_PasswordChanged(object sender, RoutedEventArgs e)
        {
            Validate("regRepass");
        }
    }
}
