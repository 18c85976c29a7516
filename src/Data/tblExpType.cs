namespace Drabera.Data {
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="tblExpType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblExpType : EntityObject {
        /// <summary>
        /// با استفاده از عبارت CreatetblExpType یک شی tblExpType جدید ایجاد کنید
        /// </summary>
        /// <param name="xID">مقدار اولیه خاصیت xID</param>
        public static tblExpType CreatetblExpType(global::System.Int64 xID) {
            tblExpType tblExpType = new tblExpType();
            tblExpType.xID = xID;
            return tblExpType;
        }
        #region خواص اولیه 
        /// <summary>
        /// در این قسمت xID برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 xID {
            get {
                return _xID;
            }
            set {
                if (_xID != value) {
                    ReportPropertyChanging("xID");
                    _xID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("xID");
                }
            }
        }
        private global::System.Int64 _xID;
        
        /// <summary>
        /// در این قسمت xServerID برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> xServerID {
            get {
                return _xServerID;
            }
            set {
                ReportPropertyChanging("xServerID");
                _xServerID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xServerID");
            }
        }
        private Nullable<global::System.Int64> _xServerID;
        
        /// <summary>
        /// در این قسمت xLastEditDate برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> xLastEditDate {
            get {
                return _xLastEditDate;
            }
            set {
                ReportPropertyChanging("xLastEditDate");
                _xLastEditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xLastEditDate");
            }
        }
        private Nullable<global::System.DateTime> _xLastEditDate;
        
        /// <summary>
        /// در این قسمت xName برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String xName {
            get {
                return _xName;
            }
            set {
                ReportPropertyChanging("xName");
                _xName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("xName");
            }
        }
        private global::System.String _xName;
        #endregion
    
    }
}
