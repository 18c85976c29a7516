namespace Drabera.Logic
{
    using Drabera.Data;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class NotifyManager
    {
        #region Fields (2)

        static List<NotifyData> _queue = null;
        static Action<NotifyData> _onNotifyMessage;

        #endregion Fields

        #region Events (1)

        // Public Events (1) 

        public static event Action<NotifyData> OnNotifyMessage
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            add
            {
                // Lock-free add: the combined delegate is stored only if no other thread changed
                // the field meanwhile, otherwise it retries.
                Action<NotifyData> handler2;
                Action<NotifyData> current = _onNotifyMessage;
                do
                {
                    handler2 = current;
                    Action<NotifyData> handler3 = (Action<NotifyData>)System.Delegate.Combine(handler2, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _onNotifyMessage, handler3, handler2);
                }
                while ((object)current != (object)handler2);
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            remove
            {
                // Same compare-and-retry loop as add, using Delegate.Remove.
                Action<NotifyData> handler2;
                Action<NotifyData> current = _onNotifyMessage;
                do
                {
                    handler2 = current;
                    Action<NotifyData> handler3 = (Action<NotifyData>)System.Delegate.Remove(handler2, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _onNotifyMessage, handler3, handler2);
                }
                while ((object)current != (object)handler2);
            }
        }

        #endregion Events
    
		#region Other (1) 

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static NotifyManager()
        {
            _queue = null;
            _queue = new List<NotifyData>();
        }

		#endregion Other

        #region Methods (2)

        // Public Methods (2) 

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void AddNotifyToQueue(NotifyData notify)
        {
            // The list is not synchronized, so it should be used from a single thread.
            _queue.Add(notify);
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void Refresh()
        {
            // Delivers at most one notification per call, oldest first.
            if (_queue.Count == 0)
                return;
            var data = _queue[0];
            // Throws NullReferenceException if no handler is subscribed, and the item then stays
            // queued.
            _onNotifyMessage(data);
            // Removed only after the handler returns, so a handler that throws leaves the item at
            // the head of the queue.
            _queue.Remove(data);
        }
    
		#endregion Methods

        #region Nested Classes (1) 

        public class NotifyData
        {
            #region Fields (2)

			public string Msg;
            /// <summary>
            /// Called by the handler with the user's answer, when one is needed.
            /// </summary>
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
