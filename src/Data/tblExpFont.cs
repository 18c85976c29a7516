namespace Drabera.Data {
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="tblExpFont")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblExpFont : EntityObject {
        /// <summary>
        /// با استفاده از عبارت CreatetblExpFont یک شی tblExpFont جدید ایجاد کنید
        /// </summary>
        /// <param name="xID">مقدار اولیه خاصیت xID</param>
        /// <param name="xEN">مقدار اولیه خاصیت xEN</param>
        public static tblExpFont CreatetblExpFont(global::System.Int64 xID, global::System.Boolean xEN) {
            tblExpFont tblExpFont = new tblExpFont();
            tblExpFont.xID = xID;
            tblExpFont.xEN = xEN;
            return tblExpFont;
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
        
        /// <summary>
        /// در این قسمت xEN برای این [نمونه] فیلد [DataMember] تنظیم می‌شود
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean xEN {
            get {
                return _xEN;
            }
            set {
                ReportPropertyChanging("xEN");
                _xEN = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xEN");
            }
        }
        private global::System.Boolean _xEN;
        #endregion
    
    }
}
