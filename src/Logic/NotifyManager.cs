/*
 * Holds a static first-in, first-out queue of notifications and releases them one per call:
 * callers add NotifyData, and each Refresh raises OnNotifyMessage for the oldest entry and then
 * removes it. An empty queue makes Refresh do nothing, so it must be called repeatedly to drain
 * several entries.
 */
namespace Drabera.Logic
{
    using Drabera.Data;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class NotifyManager
    {
        #region Fields (1)

        static List<NotifyData> _queue = null;

        #endregion Fields

        #region Events (1)

        // Public Events (1) 

        [method: MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static event Action<NotifyData> OnNotifyMessage;

        #endregion Events
    
		#region Other (1) 

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static NotifyManager()
        {
            _queue = new List<NotifyData>();
        }

		#endregion Other

        #region Methods (2)

        // Public Methods (2) 

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void AddNotifyToQueue(NotifyData notify)
        {
            _queue.Add(notify);
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void Refresh()
        {
            if (_queue.Count == 0)
                return;
            var data = _queue[0];
            // The entry is removed only after the handlers return, so a handler that throws leaves
            // it at the head for the next Refresh.
            OnNotifyMessage(data);
            _queue.Remove(data);
        }
    
		#endregion Methods

        #region Nested Classes (1) 

        /// <summary>
        /// Message text plus a callback that takes a bool; nothing in NotifyManager invokes
        /// Callback, so handlers of OnNotifyMessage decide when to call it.
        /// </summary>
        public class NotifyData
        {
            #region Fields (2)

			public string Msg;
            public Action<bool> Callback;

            #endregion Fields
        
			#region Other (1) 

            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            public NotifyData()
            {
            }

			#endregion Other
        }

        #endregion Nested Classes
    }
}
