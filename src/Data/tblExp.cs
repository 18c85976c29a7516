namespace Drabera.Data {
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="tblExp")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblExp : EntityObject {
        /// <summary>
        /// با استفاده از عبارت CreatetblExp یک شی tblExp جدید ایجاد کنید
        /// </summary>
        /// <param name="xID">مقدار اولیه خاصیت xID</param>
        /// <param name="xRate">مقدار اولیه خاصیت xRate</param>
        /// <param name="xUserRated">مقدار اولیه خاصیت xUserRated</param>
        /// <param name="xUserRateSubmited">مقدار اولیه خاصیت xUserRateSubmited</param>
        /// <param name="xNewGet">مقدار اولیه خاصیت xNewGet</param>
        /// <param name="xActive">مقدار اولیه خاصیت xActive</param>
        public static tblExp CreatetblExp(global::System.Int64 xID, global::System.Double xRate, global::System.Boolean xUserRated, global::System.Boolean xUserRateSubmited, global::System.Boolean xNewGet, global::System.Boolean xActive) {
            tblExp tblExp = new tblExp();
            tblExp.xID = xID;
            tblExp.xRate = xRate;
            tblExp.xUserRated = xUserRated;
            tblExp.xUserRateSubmited = xUserRateSubmited;
            tblExp.xNewGet = xNewGet;
            tblExp.xActive = xActive;
            return tblExp;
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
        /// در این قسمت xCreateDate برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> xCreateDate {
            get {
                return _xCreateDate;
            }
            set {
                ReportPropertyChanging("xCreateDate");
                _xCreateDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xCreateDate");
            }
        }
        private Nullable<global::System.DateTime> _xCreateDate;
        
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
        /// در این قسمت xLastVisitDate برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> xLastVisitDate {
            get {
                return _xLastVisitDate;
            }
            set {
                ReportPropertyChanging("xLastVisitDate");
                _xLastVisitDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xLastVisitDate");
            }
        }
        private Nullable<global::System.DateTime> _xLastVisitDate;
        
        /// <summary>
        /// در این قسمت xExpTypeID برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> xExpTypeID {
            get {
                return _xExpTypeID;
            }
            set {
                ReportPropertyChanging("xExpTypeID");
                _xExpTypeID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xExpTypeID");
            }
        }
        private Nullable<global::System.Int64> _xExpTypeID;
        
        /// <summary>
        /// در این قسمت xFrom برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> xFrom {
            get {
                return _xFrom;
            }
            set {
                ReportPropertyChanging("xFrom");
                _xFrom = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xFrom");
            }
        }
        private Nullable<global::System.Int64> _xFrom;
        
        /// <summary>
        /// در این قسمت xFromAccountName برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String xFromAccountName {
            get {
                return _xFromAccountName;
            }
            set {
                ReportPropertyChanging("xFromAccountName");
                _xFromAccountName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("xFromAccountName");
            }
        }
        private global::System.String _xFromAccountName;
        
        /// <summary>
        /// در این قسمت xEN برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String xEN {
            get {
                return _xEN;
            }
            set {
                ReportPropertyChanging("xEN");
                _xEN = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("xEN");
            }
        }
        private global::System.String _xEN;
        
        /// <summary>
        /// در این قسمت xFA برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String xFA {
            get {
                return _xFA;
            }
            set {
                ReportPropertyChanging("xFA");
                _xFA = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("xFA");
            }
        }
        private global::System.String _xFA;
        
        /// <summary>
        /// در این قسمت xRate برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double xRate {
            get {
                return _xRate;
            }
            set {
                ReportPropertyChanging("xRate");
                _xRate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xRate");
            }
        }
        private global::System.Double _xRate;
        
        /// <summary>
        /// در این قسمت xUserRated برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean xUserRated {
            get {
                return _xUserRated;
            }
            set {
                ReportPropertyChanging("xUserRated");
                _xUserRated = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xUserRated");
            }
        }
        private global::System.Boolean _xUserRated;
        
        /// <summary>
        /// در این قسمت xUserRateSubmited برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean xUserRateSubmited {
            get {
                return _xUserRateSubmited;
            }
            set {
                ReportPropertyChanging("xUserRateSubmited");
                _xUserRateSubmited = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xUserRateSubmited");
            }
        }
        private global::System.Boolean _xUserRateSubmited;
        
        /// <summary>
        /// در این قسمت xNewGet برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean xNewGet {
            get {
                return _xNewGet;
            }
            set {
                ReportPropertyChanging("xNewGet");
                _xNewGet = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xNewGet");
            }
        }
        private global::System.Boolean _xNewGet;
        
        /// <summary>
        /// در این قسمت xActive برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean xActive {
            get {
                return _xActive;
            }
            set {
                ReportPropertyChanging("xActive");
                _xActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xActive");
            }
        }
        private global::System.Boolean _xActive;
        #endregion
    
    }
}
