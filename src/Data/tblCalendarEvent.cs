/*
 * Defines an Entity Framework entity mapped to the dbModel type tblCalendarEvent. It holds a long
 * key, a required holiday flag, optional content text, and a date and time split into five
 * separately nullable long parts. The setters follow the notify-write-notify pattern, so the
 * object context tracks each change. CreatetblCalendarEvent sets only the key and the flag.
 */
namespace Drabera.Data
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="tblCalendarEvent")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblCalendarEvent : EntityObject
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long xID
        {
            get
            {
                return _xID;
            }
            set
            {
                // With this equality guard, CreatetblCalendarEvent(0, ...) leaves a new instance's
                // key at its default 0 and raises no notification for it.
                if (_xID != value)
                {
                    ReportPropertyChanging("xID");
                    _xID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("xID");
                }
            }
        }
        private long _xID;
        
        /// <summary>
        /// This flag is non-nullable in the model, so it defaults to false, and it is one of the
        /// two values the factory requires.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool xIsHoliday
        {
            get
            {
                return _xIsHoliday;
            }
            set
            {
                // Unlike the key, this is reported on every assignment, even when the value is
                // unchanged.
                ReportPropertyChanging("xIsHoliday");
                _xIsHoliday = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xIsHoliday");
            }
        }
        private bool _xIsHoliday;
        
        /// <summary>
        /// Year, month, day, hour and minute are independent nullable longs with no range or
        /// calendar check. A month of 13, or day 31 in a 30-day month, is stored as given. Any
        /// subset may be null, such as a year and month with no day.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> xYear
        {
            get
            {
                return _xYear;
            }
            set
            {
                ReportPropertyChanging("xYear");
                _xYear = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xYear");
            }
        }
        private Nullable<long> _xYear;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> xMonth
        {
            get
            {
                return _xMonth;
            }
            set
            {
                ReportPropertyChanging("xMonth");
                _xMonth = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xMonth");
            }
        }
        private Nullable<long> _xMonth;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> xDay
        {
            get
            {
                return _xDay;
            }
            set
            {
                ReportPropertyChanging("xDay");
                _xDay = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xDay");
            }
        }
        private Nullable<long> _xDay;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> xHour
        {
            get
            {
                return _xHour;
            }
            set
            {
                ReportPropertyChanging("xHour");
                _xHour = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xHour");
            }
        }
        private Nullable<long> _xHour;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> xMinute
        {
            get
            {
                return _xMinute;
            }
            set
            {
                ReportPropertyChanging("xMinute");
                _xMinute = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xMinute");
            }
        }
        private Nullable<long> _xMinute;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string xContent
        {
            get
            {
                return _xContent;
            }
            set
            {
                ReportPropertyChanging("xContent");
                // Passing true allows null content, matching IsNullable=true on the attribute.
                _xContent = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("xContent");
            }
        }
        private string _xContent;
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static tblCalendarEvent CreatetblCalendarEvent(long xID, bool xIsHoliday)
        {
            // Only xID and xIsHoliday are assigned. CreatetblCalendarEvent(3, true) yields key 3
            // and holiday true, with all five time parts and xContent null.
            tblCalendarEvent tblCalendarEvent = new tblCalendarEvent();
            tblCalendarEvent.xID = xID;
            tblCalendarEvent.xIsHoliday = xIsHoliday;
            return tblCalendarEvent;
        }
    }
}
