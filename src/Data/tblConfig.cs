/*
 * Defines an Entity Framework entity mapped to the dbModel type tblConfig. It holds a long key and
 * a nullable pair of string key and value, and its setters notify the object context of each
 * change.
 */
namespace Drabera.Data
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="tblConfig")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblConfig : EntityObject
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
                // The guard skips notification when the key is unchanged, so a fresh instance
                // created with key 0 raises nothing for it.
                if (_xID != value)
                {
                    ReportPropertyChanging("xID");
                    _xID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("xID");
                }
            }
        }
        private long _xID;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string xKey
        {
            get
            {
                return _xKey;
            }
            set
            {
                ReportPropertyChanging("xKey");
                // Both xKey and xValue accept null, so an entity may have either one missing.
                // Nothing in this class checks xKey for uniqueness.
                _xKey = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("xKey");
            }
        }
        private string _xKey;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string xValue
        {
            get
            {
                return _xValue;
            }
            set
            {
                ReportPropertyChanging("xValue");
                _xValue = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("xValue");
            }
        }
        private string _xValue;
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static tblConfig CreatetblConfig(long xID)
        {
            // Only the key is set, so CreatetblConfig(1) returns an entity with xKey and xValue
            // both null.
            tblConfig tblConfig = new tblConfig();
            tblConfig.xID = xID;
            return tblConfig;
        }
    }
}
