/*
 * Keeps the local inbox and outbox message tables, and each method opens its own short-lived
 * database context. Messages arriving from the server are written to the inbox as unread. Messages
 * written locally go to the outbox with no submit date. GetUnSubmitedMessage reads the oldest of
 * these pending outbox rows. Rows stamped by SetOutboxMessageListHasSubmited drop out of later
 * pending queries. The view methods turn rows into MessageData objects, newest first, and return
 * null instead of an empty collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;


namespace Drabera.Logic
{
    public class MessageManager
    {
        /// <summary>
        /// One shape serves both inbox and outbox rows. Only IsNew raises PropertyChanged, so bound
        /// views are not told when other properties change.
        /// </summary>
        public class MessageData : INotifyPropertyChanged
        {
            private bool _isNew = false;

            public int ID { get; set; }
            public DateTime CreateDate { get; set; }
            public DateTime? SubmitDate { get; set; }
            /// <summary>
            /// Computed on every read from CreateDate through Utility.GregorianToJalaliDate,
            /// joining the short date and the time around a separator.
            /// </summary>
            public string CreateDateTimePersian
            {
                get
                {
                    var d = Utility.GregorianToJalaliDate(this.CreateDate);
                    return d.ShortDate + "‌ - " + d.Time;
                }
            }
            public int From { get; set; }
            public string FromAccountName { get; set; }
            public int To { get; set; }
            public RubiServer.MessageType Type { get; set; }
            public string Subject { get; set; }
            public string Body { get; set; }

            public bool IsNew 
            { 
                get
                {
                    return this._isNew;
                }
                set
                {
                    this._isNew = value;
                    NotifyPropertyChanged("IsNew");
                }
            }
            /// <summary>
            /// Derived only from SubmitDate. Inbox rows never get a SubmitDate here, so for them
            /// this stays false.
            /// </summary>
            public bool IsSubmited
            {
                get
                {
                    return this.SubmitDate.HasValue;
                }
            }


            /// <summary>
            /// Raises the event only when at least one handler is attached.
            /// </summary>
            private void NotifyPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            #region INotifyPropertyChanged Members

            public event PropertyChangedEventHandler PropertyChanged;

            #endregion
        }

        /// <summary>
        /// All rows are added to one context and written by a single SaveChanges. If that call
        /// fails, none of the batch is stored. The incoming Type and To values are not copied into
        /// the inbox row.
        /// </summary>
        public static void AddNewMsgList(RubiServer.MessageClientData[] msgList)
        {
            using (var db = Data.RubiDB.Connect())
            {
                foreach (var m in msgList)
                {
                    var dbM = new Data.tblInbox();
                    dbM.xCreateDate = m.CreateDate;
                    // A sender id of zero or less is stored as null, and GetInboxListForView reads
                    // null back as 0.
                    dbM.xFrom = m.From > 0 ? (int?)m.From : null;
                    dbM.xFromAccountName = m.FromAccountName;
                    dbM.xSubject = m.Subject;
                    dbM.xBody = m.Body;
                    dbM.xUnread = true;
                    
                    db.tblInboxes.AddObject(dbM);
                }

                db.SaveChanges();
            }
        }

        /// <summary>
        /// msg.CreateDate and msg.From are ignored, and the creation time is taken from the local
        /// clock. xSubmitDate is left unset, so the new row counts as pending for
        /// GetUnSubmitedMessage.
        /// </summary>
        public static void CreateMessage(MessageData msg)
        {
            using (var db = Data.RubiDB.Connect())
            {
                var m = new Data.tblOutbox();
                m.xUserCreateDate = DateTime.Now;
                // A recipient of zero or less is stored as null and reads back as 0, as the sender
                // of an inbox message does.
                m.xTo = msg.To > 0 ? (long?)msg.To : null;
                m.xType = (short)msg.Type;
                m.xSubject = msg.Subject;
                m.xBody = msg.Body;
                
                db.tblOutboxes.AddObject(m);
                db.SaveChanges();
            }
        }

        public static ObservableCollection<MessageData> GetInboxListForView()
        {
            using (var db = Data.RubiDB.Connect())
            {
                var dbMList = db.tblInboxes.OrderByDescending(i => i.xCreateDate);
                if (dbMList != null)
                {
                    var result = new ObservableCollection<MessageData>();
                    foreach (var i in dbMList)
                    {
                        // Reads xCreateDate and xUnread with .Value, so every inbox row must have
                        // both set. AddNewMsgList always sets xUnread and copies the server's
                        // create date.
                        result.Add(new MessageData
                        {
                            ID = (int)i.xID,
                            CreateDate = i.xCreateDate.Value,
                            From = i.xFrom.HasValue ? (int)i.xFrom.Value : 0,
                            FromAccountName = i.xFromAccountName,
                            Subject = i.xSubject,
                            Body = i.xBody,
                            IsNew = i.xUnread.Value
                        });
                    }

                    // An empty inbox gives null rather than an empty collection, so callers must
                    // check for null.
                    if (result.Count > 0) return result;
                }
            }

            return null;
        }

        public static ObservableCollection<MessageData> GetOutboxListForView()
        {
            using (var db = Data.RubiDB.Connect())
            {
                // Sorted newest first by the local creation time that CreateMessage stamped.
                var dbMList = db.tblOutboxes.OrderByDescending(o => o.xUserCreateDate);
                if (dbMList != null)
                {
                    var result = new ObservableCollection<MessageData>();
                    foreach (var i in dbMList)
                    {
                        result.Add(new MessageData
                        {
                            ID = (int)i.xID,
                            CreateDate = i.xUserCreateDate.Value,
                            To = i.xTo.HasValue ? (int)i.xTo.Value : 0,
                            Subject = i.xSubject,
                            Body = i.xBody,
                            SubmitDate = i.xSubmitDate
                        });
                    }

                    if (result.Count > 0) return result;
                }
            }

            return null;
        }

        /// <summary>
        /// An id with no matching row does nothing and does not throw.
        /// </summary>
        public static void DeleteInboxMsg(int id)
        {
            using (var db = Data.RubiDB.Connect())
            {
                var dbMSG = db.tblInboxes.FirstOrDefault(m => m.xID == id);
                if (dbMSG != null)
                {
                    db.tblInboxes.DeleteObject(dbMSG);
                    db.SaveChanges();
                }
            }
        }

        public static void DeleteOutboxMsg(int id)
        {
            using (var db = Data.RubiDB.Connect())
            {
                var dbMSG = db.tblOutboxes.FirstOrDefault(m => m.xID == id);
                if (dbMSG != null)
                {
                    db.tblOutboxes.DeleteObject(dbMSG);
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Changes only the stored row. Any MessageData already shown keeps its IsNew value until
        /// the caller sets it or reloads the list.
        /// </summary>
        public static void SetInboxMsgHasRead(int id)
        {
            using (var db = Data.RubiDB.Connect())
            {
                var dbMSG = db.tblInboxes.FirstOrDefault(m => m.xID == id);
                if (dbMSG != null)
                {
                    dbMSG.xUnread = false;
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Each message is looked up by ID on its own, and all found rows get the current local
        /// time. They are saved together, and IDs with no row are skipped.
        /// </summary>
        public static void SetOutboxMessageListHasSubmited(MessageData[] msgList)
        {
            using (var db = Data.RubiDB.Connect())
            {
                foreach (var msg in msgList)
                {
                    var dbMSG = db.tblOutboxes.FirstOrDefault(o => o.xID == msg.ID);
                    if (dbMSG != null)
                    {
                        dbMSG.xSubmitDate = DateTime.Now;
                    }
                }

                db.SaveChanges();
            }
        }

        /// <summary>
        /// Returns an empty array, not null, when nothing is pending, unlike the view methods.
        /// CreateDate is not copied, so it keeps its default value. Type is read with .Value, so
        /// pending rows need xType set, which CreateMessage always does.
        /// </summary>
        public static MessageData[] GetUnSubmitedMessage(int maximum)
        {
            using (var db = Data.RubiDB.Connect())
            {
                IQueryable<Data.tblOutbox> dbMsgList = from o in db.tblOutboxes
                                where !o.xSubmitDate.HasValue
                                orderby o.xUserCreateDate
                                select o;

                // The limit is added to the query, so only that many rows are fetched. For
                // example, with five pending rows and maximum 3, the three oldest by creation time
                // are returned.
                dbMsgList = dbMsgList.Take(maximum);

                if (dbMsgList != null)
                {
                    var result = new List<MessageData>();
                    foreach (var o in dbMsgList)
                    {
                        result.Add(new MessageData
                        {
                            ID = (int)o.xID,
                            Subject = o.xSubject,
                            Body = o.xBody,
                            Type = (RubiServer.MessageType)o.xType.Value,
                            To = o.xTo.HasValue ? (int)o.xTo.Value : 0
                        });
                    }

                    return result.ToArray();
                }
            }

            return null;
        }
    }
}
