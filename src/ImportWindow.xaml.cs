/*
 * Asks about importing the old version's database. On Yes it shows a waiting state and runs
 * UpdateManager.ImportOldVersionDB after 2000 ms through Runtime.CallAfter. It then posts
 * RaiseFinish to the Dispatcher, where setting DialogResult to true closes the dialog.
 */
using System;
using System.Windows;
using Microsoft.Expression.Interactivity;
using Drabera.Logic;

namespace Drabera
{
    public partial class ImportWindow
    {
        public ImportWindow()
        {
            this.InitializeComponent();
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            VisualStateUtilities.GoToState(this.LayoutRoot, "WaitingToImport", true);
            Runtime.CallAfter(2000, this.Work, true);
        }

        private void Work()
        {
            UpdateManager.ImportOldVersionDB(false);
            this.Dispatcher.BeginInvoke(new Action(RaiseFinish));
        }

        private void RaiseFinish()
        {
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
