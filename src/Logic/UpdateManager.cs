/*
 * Downloads a newer installer package and imports data from an earlier installed product.
 * UpdateNow starts an asynchronous download with one shared WebClient. Its progress handler builds
 * a status message and passes it to OnUpdateProgress, whose return value decides whether the
 * download goes on. The completion handler raises OnUpdateSucceed with the saved file path, or
 * OnUpdateFailed. OldVersionInstalled and ImportOldVersionDB look up the earlier product through
 * Windows Installer; the import copies its SQLite expression rows into the current database.
 */
using System;
using System.Net;
using System.ComponentModel;
using System.Linq;
using System.Data.SQLite;
using Microsoft.Deployment.WindowsInstaller;
using System.IO;
using Drabera.Data;
using System.Runtime.CompilerServices;

namespace Drabera.Logic
{
    public class UpdateManager
    {
        #region Updater
        /// <summary>
        /// Product code passed to Windows Installer to find the earlier installation.
        /// </summary>
        const string productGuid = "{807911C0-54E3-4A95-A3FC-33AAA44A0798}";
        /// <summary>
        /// for new version downloading
        /// </summary>
        static WebClient wClient = null;
        /// <summary>
        /// Set when a progress subscriber returns false. Later progress callbacks are then ignored.
        /// UpdateNow resets it.
        /// </summary>
        static bool _Cancel = false;
        /// <summary>
        /// event for new version progress
        /// </summary>
        public static event Func<int, string, bool> OnUpdateProgress;
        /// <summary>
        /// event for update succeed
        /// </summary>
        public static event Action<string> OnUpdateSucceed;
        /// <summary>
        /// event for update failed
        /// </summary>
        public static event Action<bool> OnUpdateFailed;

        /// <summary>
        /// Written by UpdateNow and reported by the completion handler, so it always holds the path
        /// of the most recent download.
        /// </summary>
        static string filename = null;
        /// <summary>
        /// time at which the download started
        /// </summary>
        static DateTime updateStartTime;

        /// <summary>
        /// update method used for manual update
        /// </summary>
        /// <param name="targetVersion"></param>
        /// <param name="downloadUrl"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateNow(float targetVersion, string downloadUrl)
        {
            // Reset before starting, so a cancel from an earlier download does not hide this
            // download's progress. The start time is used as the base for the speed estimate.
            _Cancel = false;
            updateStartTime = DateTime.Now;
            // The client is created and its handlers subscribed only once, so repeated calls do
            // not add duplicate handlers.
            if (wClient == null)
            {
                wClient = new WebClient();
                wClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(wClient_DownloadProgressChanged);
                wClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(wClient_DownloadFileCompleted);
            }
            // The version's decimal separator becomes '_'. For example, 2.5 gives "Rubi_2_5.msi"
            // in the temporary folder.
            filename = Path.Combine(Config.TempDir,"Rubi_" + targetVersion.ToString().Replace('.', '_') + ".msi");
            wClient.DownloadFileAsync(new Uri(downloadUrl), filename);

        }

        /// <summary>
        /// Manage <see cref="Drabera.Logic.UpdateManager.wClient"/> download complete event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void wClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A cancelled download returns without raising either event.
            if (e.Cancelled)
            {
                // file didnot downloaded
                return;
            }
            else if (e.Error != null)
            {
                // file didnot downloaded
                WebException wE = e.Error as WebException;
                // Passes true when the error is a WebException, and false for any other kind of
                // error.
                OnUpdateFailed(wE != null);
                return;
            }

            OnUpdateSucceed(filename);
        }

        /// <summary>
        /// Manage <see cref="Drabera.Logic.UpdateManager.wClient"/> downloading progress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void wClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (_Cancel)
                return;
            string msg = string.Empty;
            TimeSpan pTimeToBegin = (DateTime.Now - updateStartTime);
            if (pTimeToBegin.TotalSeconds > 0)
            {
                msg = e.ProgressPercentage + " %";
                // Speed is whole kilobytes received divided by elapsed seconds. For example,
                // 512000 bytes after 10 s gives 500 / 10 = 50 KB/s. If the total is 1024000 bytes,
                // the remaining time is 500 / 50 = 10 s.
                double kbps = ((e.BytesReceived / 1024) / (DateTime.Now - updateStartTime).TotalSeconds);
                double remainingSeconds = (((e.TotalBytesToReceive - e.BytesReceived) / 1024) / kbps);
                string timeRem = string.Empty;
                // Hours and minutes are added only when above their thresholds. For example, 3725
                // s becomes "01:", then 125 s becomes "02:", then "05", giving "01:02:05".
                if (remainingSeconds > 3600)
                {
                    timeRem += ((int)remainingSeconds / 3600).ToString("00") + ":";
                    remainingSeconds %= 3600;
                }
                if (remainingSeconds > 60)
                {
                    timeRem += ((int)remainingSeconds / 60).ToString("00") + ":";
                    remainingSeconds %= 60;
                }
                // The message text is in Persian.
                msg += " ( " + (e.TotalBytesToReceive / 1024).ToString("#,##0") + " KB از " + (e.BytesReceived / 1024).ToString("#,##0") + " KB دریافت شده -";
                timeRem += ((int)remainingSeconds).ToString("00") + " زمان باقیمانده";
                msg += " " + timeRem + " )";
                msg += " سرعت دریافت : " + kbps.ToString("#,##0.0") + " KB/S";
            }
            // A false return from the subscriber stops the download. CancelAsync then completes it
            // with Cancelled set.
            _Cancel = !OnUpdateProgress(e.ProgressPercentage, msg);
            if (_Cancel)
            {
                wClient.CancelAsync();
            }
        }

        /// <summary>
        /// return true if old version installed(sqlite dll)
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool OldVersionInstalled()
        {
            // True when Windows Installer reports the product with this code as installed.
            ProductInstallation prd = new Microsoft.Deployment.WindowsInstaller.ProductInstallation(productGuid);
            return prd.IsInstalled;
        }

        /// <summary>
        /// Import data from the old version database
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ImportOldVersionDB(bool unadvised = false)
        {
            ProductInstallation prd = new Microsoft.Deployment.WindowsInstaller.ProductInstallation(productGuid);
            if (!prd.IsInstalled)
                return;
            try
            {
                // The earlier product's database is expected as DB.sqlite in its install folder.
                string oldDbFile = Path.Combine(prd.InstallLocation, "DB.sqlite");
                using (var aCon = new SQLiteConnection(string.Format("Data Source={0}", oldDbFile)))
                {
                    aCon.Open();
                    SQLiteCommand aCmd = new SQLiteCommand("SELECT * FROM [Exp] WHERE ENG IS NOT NULL AND ENG<>'' AND Perse IS NOT NULL AND Perse <> ''", aCon);
                    SQLiteDataReader aRead = aCmd.ExecuteReader();
                    aCmd.Dispose();
                    if (aRead.HasRows)
                    {
                        using (RubiDB rDataBase = RubiDB.Connect())
                        {
                            while (aRead.Read())
                            {
                                // Each imported row becomes an expression with type ID 3 and the
                                // caller's unadvised flag. The row's creation date and both text
                                // columns are copied.
                                tblMyExp aExp = new tblMyExp();
                                aExp.xCreateDate = Convert.ToDateTime(aRead["CreateDate"]);
                                aExp.xEN = Convert.ToString(aRead["ENG"]);
                                aExp.xFA = Convert.ToString(aRead["Perse"]);
                                aExp.xExpTypeID = 3;
                                aExp.xUnadvisedImport = unadvised;
                                rDataBase.tblMyExps.AddObject(aExp);
                            }
                            // All rows are saved in one call at the end. If any row fails to
                            // convert, the catch below swallows the error and nothing is saved.
                            rDataBase.SaveChanges();
                        }
                    }
                }
            }
            catch { }
        }
        #endregion

    }
}
