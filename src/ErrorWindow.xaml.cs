/*
 * Shows an error message and, optionally, lets the user send the exception text as a report. The
 * constructor stores the exception from Utility.GetFirstException. It then shows either the close
 * button or the report button. Reporting moves through visual states. Report shows the form, and
 * Send validates name and email. TryReport enters SendingState and calls Services.TryReportError.
 * Its callback is marshalled to the UI thread, where the window either closes or enters
 * SendErrorState with a retry button.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Expression.Interactivity;
using Drabera.Logic;
using Drabera.Properties;
using Drabera.RubiServer;
using Utility = Drabera.Logic.Utility;

namespace Drabera
{
    public partial class ErrorWindow
    {
        private Exception exception;

        public ErrorWindow(string err, System.Exception ex, bool byReport)
        {
            this.InitializeComponent();
            this.lblError.Text = err;
            this.exception = Utility.GetFirstException(ex);
            // When byReport is true the close button is hidden, so the user leaves through the
            // report flow; otherwise the report button is hidden.
            if (byReport)
                this.btnClose.Visibility = Visibility.Hidden;
            else
                this.btnReportErr.Visibility = Visibility.Hidden;
        }

        private void OnReportCompleted(ResultStatus status)
        {
            // Cleared first so a message from an earlier failed attempt does not keep the window
            // in the error state; only ConnectFailure sets a message, so any other status closes
            // the window.
            this.lblSendError.Text = "";
            switch (status)
            {
                case ResultStatus.ConnectFailure:
                    this.lblSendError.Text = Properties.Resources.ConnectToInternetError;
                    break;
            }

            if (!string.IsNullOrEmpty(this.lblSendError.Text))
            {
                VisualStateUtilities.GoToState(this.LayoutRoot, "SendErrorState", true);
                return;
            }
            Close();
        }

        private void OnReportReceived(ResultStatus status)
        {
            // BeginInvoke runs OnReportCompleted on the window's dispatcher thread, because it
            // touches controls and the report callback may arrive on another thread.
            this.Dispatcher.BeginInvoke(new Action(() => this.OnReportCompleted(status)));
        }

        private void TryReport()
        {
            VisualStateUtilities.GoToState(this.LayoutRoot, "SendingState", true);
            Services.TryReportError(this.txtName.Text, this.txtEmail.Text, this.exception.ToString(), OnReportReceived);
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            // Holding left Ctrl while clicking shows the full exception text instead of sending a
            // report.
            if (System.Windows.Input.Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                MessageBox.Show(this.exception.ToString());
                return;
            }

            if (!this.Validation())
                return;

            this.TryReport();
        }

        /// <summary>
        /// Updates the matching warning indicator and returns whether the field is valid; an
        /// unknown name returns false without touching any indicator.
        /// </summary>
        private bool ValidateText(string name)
        {
            switch (name)
            {
                case "name":
                    bool succeed = this.txtName.Text.Length > 0;
                    this.invalidName.Visibility = succeed ? Visibility.Hidden : Visibility.Visible;
                    return succeed;
                case "email":
                    bool isValid = Utility.IsValidEmailAddress(this.txtEmail.Text);
                    this.invalidEmail.Visibility = isValid ? Visibility.Hidden : Visibility.Visible;
                    return isValid;
            }

            return false;
        }

        private bool Validation()
        {
            // Name is checked first; if it fails, email is not checked, so only the name field
            // gets focus and shows its warning.
            if (!this.ValidateText("name"))
            {
                this.txtName.Focus();
                return false;
            }

            if (!this.ValidateText("email"))
            {
                this.txtEmail.Focus();
                return false;
            }

            return true;
        }

        private void txtName_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            this.ValidateText("name");
        }

        private void txtEmail_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            this.ValidateText("email");
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnReportErr_Click(object sender, RoutedEventArgs e)
        {
            VisualStateUtilities.GoToState(this.LayoutRoot, "Report", true);
        }

        private void btnRetry_Click(object sender, RoutedEventArgs e)
        {
            this.TryReport();
        }
    }
}
