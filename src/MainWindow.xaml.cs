/*
 * Hosts the Rubi control in a window docked to the bottom-right corner, with an icon in the
 * notification area. The constructor builds the tray icon and wires Rubi and Config events to
 * handlers here. Tick counts calls and uses that count to start the first sync, later periodic
 * syncs and ad checks. TrySync reports back through a callback that Sync marshals onto this
 * window's dispatcher, where the sync results become queued notifications. Dispose releases Rubi
 * and removes the tray icon.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Net.NetworkInformation;
using Drabera.Logic;
using Drabera.Controls;
using Drabera.RubiServer;
using System.Runtime.CompilerServices;

namespace Drabera
{
    public partial class MainWindow : Window, IDisposable
    {
        /// <summary>
        /// Counts Tick calls. The first sync and the ad checks are keyed to this count.
        /// </summary>
        private long ticker = 0;
        System.Windows.Forms.NotifyIcon notifyIcon;
        private Rubi rubi;

        public MainWindow()
        {
            this.InitializeComponent();

            notifyIcon = new System.Windows.Forms.NotifyIcon();
            Stream iconStream = Application.GetResourceStream(new Uri("brararia-Rubi-Std-uninstall.ico", UriKind.RelativeOrAbsolute)).Stream;
            System.Drawing.Bitmap bitmap = System.Drawing.Image.FromStream(iconStream) as System.Drawing.Bitmap;
            notifyIcon.Icon = System.Drawing.Icon.FromHandle(bitmap.GetHicon());
            notifyIcon.Text = Properties.Resources.AppDescription;
            notifyIcon.Click += NotifyIconClick;
            notifyIcon.Visible = true;

            rubi = new Rubi();
            rubi.OnRequestSync += OnRequestSyncHandler;
            rubi.OnSelectMenu += OnMenuSelectedHandler;
            // The Rubi control is built in code and added to the layout root, not declared in
            // markup.
            LayoutRoot.Children.Add(rubi);

            Config.OnChangeAccount += OnChangeAccountHandler;
        }


        private void OnRequestSyncHandler(Action callback)
        {
            Sync(true, callback);
        }

        private void OnChangeAccountHandler()
        {
            // BeginInvoke queues UpdatePermissions on this window's dispatcher, so the event can
            // be raised from any thread.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                rubi.UpdatePermissions();
            }));
        }


        private void SetPosition()
        {
            // Places the window in the bottom-right corner of the work area, which leaves out the
            // taskbar. For example, a work-area bottom of 1040 and a height of 300 give a Top of
            // 740.
            this.Top = SystemParameters.WorkArea.Bottom - this.Height;
            this.Left = SystemParameters.WorkArea.Right - this.Width;
        }

        private void NotifyIconClick(object sender, EventArgs e)
        {
            rubi.PopMenu();
        }

        /// <summary>
        /// Handle selected item from top custom menu (my Rubi menu)
        /// </summary>
        private void OnMenuSelectedHandler(int index)
        {
            // Indexes 0 to 4 follow the order of the Rubi menu. Any other index does nothing.
            switch (index)
            {
                case 0: //EXP
                    rubi.ShowExp(null);
                    break;
                case 1: //WRITE
                    rubi.ShowWrite(null);
                    break;
                case 2: //CALENDAR
                    rubi.ShowCalendar();
                    break;
                case 3: //OPTIONS
                    rubi.ShowOptions();
                    break;
                case 4: //EXIT
                    App.End();
                    break;
            }
        }


        /// <summary>
        /// Sync expressions and other data between local and remote database
        /// </summary>
        /// <param name="isForcedSync">Force the sync</param>
        /// <param name="callback">After sync complete</param>
        private void Sync(bool isForcedSync = false, Action callback = null)
        {
            // The result callback may arrive on another thread, so all of its handling is posted
            // to the dispatcher. isForcedSync is passed through to TrySync.
            Services.TrySync((result, syncChanges) =>
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (result == ResultStatus.Succeed && syncChanges != null)
                    {
                        if (syncChanges.NewMsgCount > 0)
                        {
                            NotifyManager.AddNotifyToQueue(new NotifyManager.NotifyData
                            {
                                Msg = string.Format("{0} new msg received from server", syncChanges.NewMsgCount),
                                Callback = (accept) =>
                                {
                                    if (accept)
                                    {
                                        rubi.ShowInbox();
                                    }
                                }
                            });
                        }
                        if (syncChanges.NewExpCount > 0)
                        {
                            NotifyManager.AddNotifyToQueue(new NotifyManager.NotifyData
                            {
                                Msg = string.Format("{0} new expression received from server", syncChanges.NewExpCount),
                            });
                        }
                        // If the user declines, ShowUpgradeMessage becomes false. The updater then
                        // does not open, and later syncs skip this notice.
                        if (syncChanges.LatestVersion > 0.0f && Config.ShowUpgradeMessage)
                        {
                            NotifyManager.AddNotifyToQueue(new NotifyManager.NotifyData
                            {
                                Msg = string.Format("New version is available to update ({0})", syncChanges.LatestVersion),
                                Callback = (accept) =>
                                {
                                    Config.ShowUpgradeMessage = accept;
                                    if (Config.ShowUpgradeMessage)
                                    {
                                        rubi.ShowUpdater(syncChanges.LatestVersion, syncChanges.PatchDownloadLink);
                                    }
                                }
                            });
                        }
                        // At most one account notice is queued. When both flags are set, a single
                        // combined message replaces the two separate ones.
                        if (syncChanges.HasNewAccountRate && syncChanges.HasNewAccountPermissions)
                        {
                            NotifyManager.AddNotifyToQueue(new NotifyManager.NotifyData
                            {
                                Msg = "Account changed to VIP, New options aload",
                            });
                        }
                        else if (syncChanges.HasNewAccountRate)
                        {
                            NotifyManager.AddNotifyToQueue(new NotifyManager.NotifyData
                            {
                                Msg = "Account changed to VIP, Enjoy your vip benefits",
                            });
                        }
                        else if (syncChanges.HasNewAccountPermissions)
                        {
                            NotifyManager.AddNotifyToQueue(new NotifyManager.NotifyData
                            {
                                Msg = "Your VIP time has been expired, Some vip features is lock now",
                            });
                        }
                    }
                    // The callback runs whatever the outcome, including a failed sync or null
                    // changes, so anyone waiting on a forced sync is always released.
                    if (callback != null) callback();

                }));
            }, isForcedSync);
        }

        /// <summary>
        /// update
        /// </summary>
        public void Tick()
        {
            ticker++;
            rubi.Tick();

            // Equality means this branch fires on one tick only. For example, with FirstSyncWait
            // set to 5, tick 5 does the first sync and ticks 6 and later sync whenever IsSyncTime
            // is true. If connecting is not allowed, the user is asked first. Accepting runs this
            // one sync, but this code does not change AllowConnectToInternet.
            if (ticker == Config.FirstSyncWait)
            {
                if (!Config.AllowConnectToInternet)
                {
                    rubi.ShowDialog(Properties.Resources.NeedConnectToInternetQuestion, (accept) =>
                    {
                        if (accept)
                        {
                            Sync();
                        }
                    }, alarm: false);
                }
                else
                {
                    Sync();
                }
            }
            else if (ticker > Config.FirstSyncWait && Services.IsSyncTime && Config.AllowConnectToInternet)
            {
                Sync();
            }

            // Runs the ad check every AdsCheckWait ticks. With a value of 10, it runs on ticks 10,
            // 20, 30 and so on.
            if (ticker % Config.AdsCheckWait == 0)
            {
                AdsManager.CheckAds();
            }
        }

        public void Dispose()
        {
            // Rubi is disposed before the tray icon is released.
            rubi.Dispose();
            if (notifyIcon != null)
            {
                // Hiding the icon before disposing it takes it out of the notification area
                // straight away.
                notifyIcon.Visible = false;
                notifyIcon.Dispose();
                notifyIcon = null;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SetPosition();

            // Both delayed calls use the default isAsync of false, so they run on the application
            // dispatcher. The entry state is set at 500 ms, and the expression is shown later at
            // 1000 ms.
            Runtime.CallAfter(500, () =>
            {
                rubi.State = Controls.Rubi.RubiState.Enter;
            });

            if (Config.ShowExpAtStartup)
            {
                Runtime.CallAfter(1000, () =>
                {
                    // On the first run (RunCount 1), the expression with ID 1 is shown. Otherwise
                    // null is passed.
                    rubi.ShowExp(Config.RunCount == 1 ? ExpressionManager.GetByID(1) : null);
                });
            }            
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                rubi.IsShowState = false;
            }
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            // Any minimize or maximize is undone at once, so the window stays at its normal size
            // in the corner set by SetPosition.
            if (this.WindowState != System.Windows.WindowState.Normal)
            {
                this.WindowState = System.Windows.WindowState.Normal;
            }
        }
    }
}
