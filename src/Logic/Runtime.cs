/*
 * Gives WPF code two timing helpers. DoEvent makes the calling thread wait until the application
 * dispatcher has worked through its queued higher-priority items. The CallAfter overloads start a
 * background thread that sleeps and then either runs the callback on that thread or posts it to a
 * dispatcher.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Runtime.CompilerServices;

namespace Drabera.Logic
{
    public class Runtime
    {
        public static void DoEvent()
        {
            // Invoking an empty action at Background priority returns only after the dispatcher
            // has handled the items queued ahead of it at higher priorities, such as input and
            // rendering.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }

        public static Thread CallAfter(int milliseconds, Action func, bool isAsync = false)
        {
            var thread = new Thread(() =>
            {
                if (milliseconds > 0)
                {
                    Thread.Sleep(milliseconds);
                }
                // With isAsync the callback runs on this worker thread, so it must not
                // touch WPF objects.
                if (isAsync)
                {
                    func();
                }
                else
                {
                    // If the application object is already gone, the callback is dropped without
                    // running.
                    if (Application.Current != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                            func();
                        }));
                    }
                }
            });
            // Background threads do not keep the process alive, so a callback still sleeping at
            // exit never runs.
            thread.IsBackground = true;
            thread.Start();
            // The returned thread lets a caller check or join the wait. Nothing here can cancel
            // the sleep.
            return thread;
        }

        public static Thread CallAfter(int milliseconds, Action func, Dispatcher dispatcher)
        {
            var thread = new Thread(() =>
            {
                if (milliseconds > 0)
                {
                    Thread.Sleep(milliseconds);
                }
                // The callback goes to the dispatcher the caller passes in, not to the one on
                // Application.Current.
                dispatcher.BeginInvoke(new Action(() => {
                    func();
                }));
            });
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }
    }
}
