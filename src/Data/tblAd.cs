/*
 * Defines an Entity Framework entity mapped to the dbModel type tblAd. It holds a long key,
 * nullable numeric and date fields, several bool flags, two nullable strings, and a nullable byte
 * array with a separate long size. Each setter writes its field between ReportPropertyChanging and
 * ReportPropertyChanged, so the EntityObject base can notify listeners and the object context can
 * track the change. The static CreatetblAd factory fills only the non-nullable members, and every
 * nullable member stays null until it is set.
 */
namespace Drabera.Data
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// The EDM attribute binds the class to the model's tblAd type. DataContract with
    /// IsReference=true makes the serializer keep object identity, so an entity reached twice in
    /// one graph is written once and referenced after that.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="tblAd")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblAd : EntityObject
    {
        /// <summary>
        /// This is the entity key and is non-nullable. It is the only setter in the class with an
        /// equality guard.
        /// </summary>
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
                // Assigning the value already held returns without raising any change
                // notification. For example, the factory setting xID to 0 on a new instance, whose
                // field already defaults to 0, reports nothing.
                if (_xID != value)
                {
                    // Changing is reported before the field is written and Changed after it, so
                    // the tracker can capture the original value before it is overwritten.
                    ReportPropertyChanging("xID");
                    _xID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("xID");
                }
            }
        }
        private long _xID;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> xServerID
        {
            get
            {
                return _xServerID;
            }
            set
            {
                // Unlike the key setter, this setter and every other non-key setter report a
                // change on every assignment, even when the new value equals the stored one.
                ReportPropertyChanging("xServerID");
                _xServerID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xServerID");
            }
        }
        private Nullable<long> _xServerID;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> xLastEditDate
        {
            get
            {
                return _xLastEditDate;
            }
            set
            {
                ReportPropertyChanging("xLastEditDate");
                _xLastEditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xLastEditDate");
            }
        }
        private Nullable<global::System.DateTime> _xLastEditDate;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> xExpireDate
        {
            get
            {
                return _xExpireDate;
            }
            set
            {
                ReportPropertyChanging("xExpireDate");
                _xExpireDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xExpireDate");
            }
        }
        private Nullable<global::System.DateTime> _xExpireDate;
        
        /// <summary>
        /// This flag is non-nullable in the model, so a new instance holds false until it is set,
        /// and the factory takes it as a required argument.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool xForAllAccess
        {
            get
            {
                return _xForAllAccess;
            }
            set
            {
                ReportPropertyChanging("xForAllAccess");
                _xForAllAccess = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xForAllAccess");
            }
        }
        private bool _xForAllAccess;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> xDuration
        {
            get
            {
                return _xDuration;
            }
            set
            {
                ReportPropertyChanging("xDuration");
                _xDuration = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xDuration");
            }
        }
        private Nullable<long> _xDuration;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> xViewToUserCount
        {
            get
            {
                return _xViewToUserCount;
            }
            set
            {
                ReportPropertyChanging("xViewToUserCount");
                _xViewToUserCount = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xViewToUserCount");
            }
        }
        private Nullable<long> _xViewToUserCount;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool xSuper
        {
            get
            {
                return _xSuper;
            }
            set
            {
                ReportPropertyChanging("xSuper");
                _xSuper = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xSuper");
            }
        }
        private bool _xSuper;
        
        /// <summary>
        /// The setter does no bounds check, so any long, including a negative one, is stored as
        /// given, and incrementing is left to callers.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long xVisitCount
        {
            get
            {
                return _xVisitCount;
            }
            set
            {
                ReportPropertyChanging("xVisitCount");
                _xVisitCount = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xVisitCount");
            }
        }
        private long _xVisitCount;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string xLibURL
        {
            get
            {
                return _xLibURL;
            }
            set
            {
                ReportPropertyChanging("xLibURL");
                // The second argument true tells SetValidValue that null is allowed, matching
                // IsNullable=true; passing false would make it reject null.
                _xLibURL = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("xLibURL");
            }
        }
        private string _xLibURL;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string xLink
        {
            get
            {
                return _xLink;
            }
            set
            {
                ReportPropertyChanging("xLink");
                _xLink = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("xLink");
            }
        }
        private string _xLink;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool xDownloaded
        {
            get
            {
                return _xDownloaded;
            }
            set
            {
                ReportPropertyChanging("xDownloaded");
                _xDownloaded = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xDownloaded");
            }
        }
        private bool _xDownloaded;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] xLibFile
        {
            get
            {
                // This is the only getter here that passes its field through
                // StructuralObject.GetValidValue rather than returning it directly.
                return StructuralObject.GetValidValue(_xLibFile);
            }
            set
            {
                ReportPropertyChanging("xLibFile");
                _xLibFile = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("xLibFile");
            }
        }
        private byte[] _xLibFile;
        
        /// <summary>
        /// This size is stored independently of xLibFile, and no setter here updates one when the
        /// other changes. For example, CreatetblAd with xLibFileSize 4096 leaves xLibFile null
        /// while the size reads 4096.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long xLibFileSize
        {
            get
            {
                return _xLibFileSize;
            }
            set
            {
                ReportPropertyChanging("xLibFileSize");
                _xLibFileSize = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xLibFileSize");
            }
        }
        private long _xLibFileSize;
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static tblAd CreatetblAd(long xID, bool xForAllAccess, bool xSuper, long xVisitCount, bool xDownloaded, long xLibFileSize)
        {
            // The factory assigns through the property setters, so each assignment raises change
            // notifications on a detached object. CreatetblAd(7, true, false, 0, false, 0) gives
            // xID 7, xForAllAccess true, the other required fields at their defaults, and every
            // nullable property, including xLibFile, null.
            tblAd tblAd = new tblAd();
            tblAd.xID = xID;
            tblAd.xForAllAccess = xForAllAccess;
            tblAd.xSuper = xSuper;
            tblAd.xVisitCount = xVisitCount;
            tblAd.xDownloaded = xDownloaded;
            tblAd.xLibFileSize = xLibFileSize;
            return tblAd;
        }
    }
}
