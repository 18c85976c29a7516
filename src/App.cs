/*
 * Starts a single-instance WPF desktop program, sends every failure to an error dialog followed by
 * process exit, and drives a one-second tick into the main window. Main hooks unhandled exceptions
 * and claims a named mutex. It then loads configuration. On the first run it may offer to import
 * an older installation, and on later runs with no stored account it asks for a login. Only after
 * that does it create the App and start it. Start arms the shared static timer, whose handler
 * moves each tick onto the UI thread. FinalizeApplication saves the configuration, tears down that
 * timer and disposes the main window, and both End and the error path go through it before
 * exiting.
 */
namespace Drabera
{
    using Drabera.Data;
    using Drabera.Properties;
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using Drabera.Logic;
    using System.Timers;

    public class App : Application
    {
        #region Fields (2)

        /// <summary>
        /// Kept in a static field so the mutex this process owns stays referenced for as long as
        /// the process runs.
        /// </summary>
        private static System.Threading.Mutex _instanceMutex = null;
        /// <summary>
        /// Created by Start and set back to null by FinalizeApplication, so null means not started
        /// or already torn down.
        /// </summary>
        private static Timer _tickTimer = null;
        #endregion Fields

        #region Methods (10)

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool IsAlreadyRunning()
        {
            bool createdNew;
			// initiallyOwned is true, so the first process owns the mutex; createdNew false means
			// another process made it first, so this handle is closed and Main returns without
			// showing anything.
			_instanceMutex = new System.Threading.Mutex(true, "!!!", out createdNew);
            if (!createdNew)
            {
                _instanceMutex.Close();
                return true;
            }
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        [STAThread]
        public static void Main()
        {
            try
            {
                // Hooked before anything else, so exceptions that escape on other threads also
                // reach ExceptionHandler and end in the error dialog.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                if (IsAlreadyRunning())
                    return;
                Config.Load();
                // RunCount 1 marks the first launch: if an old version is found, the import window
                // is shown and a false dialog result calls ImportOldVersionDB(true); on later runs
                // an empty account opens the login dialog instead.
                if (Config.RunCount == 1)
                {
                    if (UpdateManager.OldVersionInstalled())
                    {
                        var impWindow = new ImportWindow();
                        if (!impWindow.ShowDialog().Value)
                            UpdateManager.ImportOldVersionDB(true);
                    }
                }
                else if (Config.RunCount > 1 && Config.Account.IsEmpty)
                    new LoginWindow().ShowDialog();
                var app = new App();
                // Start does not return until Run ends, that is, until the application shuts down.
                app.Start();
            }
            catch (IllegalDBException)
            {
                // A database rejected as illegal gets its own message with no exception details
                // and is not flagged as an unknown error.
                ShowErrorWindow(Drabera.Properties.Resources.IllegalDBError, null, false);
            }
            catch (Exception ex)
            {
                ExceptionHandler(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is passed on as null when it is not an Exception.
            ExceptionHandler(e.ExceptionObject as Exception);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ShowErrorWindow(string msg, Exception ex, bool isUnknownError)
        {
            try
            {
                // Any failure of the dialog itself is swallowed so that End still runs and the
                // process exits.
                new ErrorWindow(msg, ex, isUnknownError).ShowDialog();
            }
            catch 
            {
            }
            End();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ExceptionHandler(Exception ex)
        {
            // Saves state and stops the timer before the modal dialog opens, so no further ticks
            // reach the main window while it is shown.
            FinalizeApplication();
            ShowErrorWindow(Drabera.Properties.Resources.UnknownError, ex, true);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public App()
        {
            // Base styles are merged into application resources before StartupUri is set, so
            // MainWindow can resolve them when Run creates it.
            var res = new ResourceDictionary()
            {
                Source = new Uri("/Styles/Base.xaml", UriKind.RelativeOrAbsolute)
            };
            this.Resources.MergedDictionaries.Add(res);
            this.StartupUri = new Uri("MainWindow.xaml", UriKind.RelativeOrAbsolute);
        }
        /// <summary>
        /// Start Application Components (Services,Tasks,Livers,...)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // The interval is 1000 ms; Elapsed fires on a thread-pool thread, which is why
            // timer_Elapsed hops to the dispatcher.
            _tickTimer = new Timer(1000);
            _tickTimer.Elapsed += timer_Elapsed;
            _tickTimer.Start();
            this.Run();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void FinalizeApplication()
        {
            // Runs from End and from the error path, and twice on that path (ExceptionHandler,
            // then End through ShowErrorWindow), so each cleanup step checks for null first.
            try
            {
                Config.Save();
                //Stop Timer
                if (_tickTimer != null)
                {
                    _tickTimer.Stop();
                    _tickTimer.Dispose();
                    // Clearing the field makes a repeated call skip this block.
                    _tickTimer = null;
                }
                //Clear resources
                if (App.Current != null)
                {
                    // Only a window of the MainWindow type is disposed; App.Current is null when
                    // Main fails before an App exists.
                    var mwind = App.Current.MainWindow as MainWindow;
                    if (mwind != null)
                    {
                        mwind.Dispose();
                        mwind = null;
                    }
                }
            }
            catch { /* Silent Catch */ }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void End()
        {
            FinalizeApplication();
            // The exit code is 0 even after the error dialog.
            Environment.Exit(0);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // BeginInvoke queues the work without waiting, so the timer thread never blocks on the
            // UI; MainWindow is read on the UI thread and may still be null before the window
            // loads.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var mwind = this.MainWindow as MainWindow;
                if (mwind != null)
                    mwind.Tick();
            }));
        }

        #endregion Methods
    }
} 
