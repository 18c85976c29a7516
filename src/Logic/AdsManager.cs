using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Markup;
using Drabera.Data;
using Drabera.RubiServer;

namespace Drabera.Logic
{
    /// <summary>
    /// Ads arrive through sync (AddNewAdsList), their files are fetched by CheckAds, and GetNext
    /// hands them out in turn. An ad's file is loose XAML whose DataContext is
    /// Config.GetAdsLibConfig().
    /// </summary>
    public static class AdsManager
    {
        public class AdsData
        {
            public UIElement Content;
            public bool Super;
            /// <summary>
            /// Seconds the ad stays open.
            /// </summary>
            public int Duration;
            public string Link;
            public event EventHandler Closed;

            public void Close()
            {
                Closed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Used when an ad carries no duration.
        /// </summary>
        public static int DefaultDuration = 15;
        private static bool checking;

        /// <summary>
        /// ExpireAfter is read as seconds after the ad's LastEditDate; 0 or less never expires.
        /// </summary>
        public static void AddNewAdsList(ClientAdsData[] adsList)
        {
            using (RubiDB db = RubiDB.Connect())
            {
                foreach (ClientAdsData ads in adsList)
                {
                    long id = ads.ID;
                    tblAd ad = db.tblAds.Where(a => a.xServerID == id).FirstOrDefault();
                    if (ad == null)
                        db.tblAds.AddObject(ad = new tblAd { xServerID = id });
                    ad.xLastEditDate = ads.LastEditDate;
                    ad.xExpireDate = ads.ExpireAfter > 0 ? ads.LastEditDate.AddSeconds(ads.ExpireAfter) : (DateTime?)null;
                    ad.xForAllAccess = ads.ForAllAccess;
                    ad.xDuration = ads.Duration;
                    ad.xViewToUserCount = ads.ViewToUserCount;
                    ad.xSuper = ads.Super;
                    ad.xLibURL = ads.LibURL;
                    ad.xLibFileSize = ads.LibFileSize;
                    ad.xLink = ads.Link;
                    // A new or changed ad is fetched and counted again.
                    ad.xDownloaded = false;
                    ad.xLibFile = null;
                    ad.xVisitCount = 0;
                }
                db.SaveChanges();
            }
        }

        public static DateTime? GetLastEditDate()
        {
            using (RubiDB db = RubiDB.Connect())
                return db.tblAds.Max(a => a.xLastEditDate);
        }

        /// <summary>
        /// Runs on a background thread, one round at a time: drops expired ads and fetches the
        /// files not yet downloaded. A file whose length differs from LibFileSize is tried again
        /// next round.
        /// </summary>
        public static void CheckAds()
        {
            if (checking) return;
            checking = true;
            Runtime.CallAfter(0, () =>
            {
                try
                {
                    using (RubiDB db = RubiDB.Connect())
                    using (WebClient client = new WebClient())
                    {
                        DateTime now = DateTime.Now;
                        foreach (tblAd ad in db.tblAds.Where(a => a.xExpireDate < now).ToList())
                            db.tblAds.DeleteObject(ad);
                        db.SaveChanges();
                        foreach (tblAd ad in db.tblAds.Where(a => !a.xDownloaded).ToList())
                        {
                            try
                            {
                                byte[] file = client.DownloadData(ad.xLibURL);
                                if (file.Length != ad.xLibFileSize) continue;
                                ad.xLibFile = file;
                                ad.xDownloaded = true;
                                db.SaveChanges();
                            }
                            catch (WebException) { }
                        }
                    }
                }
                catch { }
                checking = false;
            }, isAsync: true);
        }

        /// <summary>
        /// Must run on the UI thread, since the content is built there. Content is null when the
        /// ad's file is not valid XAML.
        /// </summary>
        public static bool GetNext(out AdsData adsData)
        {
            adsData = null;
            using (RubiDB db = RubiDB.Connect())
            {
                DateTime now = DateTime.Now;
                bool vip = Config.Account.VIP;
                var list = db.tblAds.Where(a => a.xDownloaded && (a.xExpireDate == null || a.xExpireDate > now)
                    && (a.xViewToUserCount == null || a.xVisitCount < a.xViewToUserCount) && (!vip || a.xForAllAccess))
                    .OrderBy(a => a.xID).ToList();
                if (list.Count == 0) return false;

                Config.LastVisitedAdsIndex = (Config.LastVisitedAdsIndex + 1) % list.Count;
                tblAd ad = list[Config.LastVisitedAdsIndex];
                ad.xVisitCount++;
                db.SaveChanges();

                adsData = new AdsData { Super = ad.xSuper, Duration = (int)(ad.xDuration ?? DefaultDuration), Link = ad.xLink };
                try
                {
                    adsData.Content = XamlReader.Load(new MemoryStream(ad.xLibFile)) as UIElement;
                    if (adsData.Content is FrameworkElement element)
                        element.DataContext = Config.GetAdsLibConfig();
                }
                catch { }
                return true;
            }
        }
    }
}
