/*
 * Defines the account entity mapped to the tblAccount type of the dbModel Entity Framework model.
 * It holds a long key, optional server ID, email, password, name, state ID and city, plus required
 * gender, rate, VIP and three Allow flags. Every property setter wraps its assignment in
 * ReportPropertyChanging and ReportPropertyChanged so that a tracking context records the edit.
 * CreatetblAccount builds an instance with every non-nullable property set, ready to pass to
 * RubiDB.AddTotblAccounts.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Drabera.Data {
    
    
    /// <summary>
    /// EdmEntityType ties this class to the model's tblAccount type. DataContract with
    /// IsReference=true makes the data-contract serializer keep object identity, so an entity
    /// reached twice is written once and then referenced.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="tblAccount")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class tblAccount : EntityObject {
        /// <summary>
        /// Create a new tblAccount object.
        /// </summary>
        /// <param name="xID">Initial value of the xID property.</param>
        /// <param name="xGender">Initial value of the xGender property.</param>
        /// <param name="xRate">Initial value of the xRate property.</param>
        /// <param name="xVIP">Initial value of the xVIP property.</param>
        /// <param name="xAllowUpgrade">Initial value of the xAllowUpgrade property.</param>
        /// <param name="xAllowReview">Initial value of the xAllowReview property.</param>
        /// <param name="xAllowRate">Initial value of the xAllowRate property.</param>
        public static tblAccount CreatetblAccount(long xID, bool xGender, double xRate, bool xVIP, bool xAllowUpgrade, bool xAllowReview, bool xAllowRate) {
            // Only the seven non-nullable properties are set, so xServerID, xEmail, xPassword,
            // xName, xStateID and xCity start as null. The assignments go through the property
            // setters, so the same notifications run as for later edits.
            tblAccount tblAccount = new tblAccount();
            tblAccount.xID = xID;
            tblAccount.xGender = xGender;
            tblAccount.xRate = xRate;
            tblAccount.xVIP = xVIP;
            tblAccount.xAllowUpgrade = xAllowUpgrade;
            tblAccount.xAllowReview = xAllowReview;
            tblAccount.xAllowRate = xAllowRate;
            return tblAccount;
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long xID {
            get {
                return _xID;
            }
            set {
                // Unlike the other setters, this key setter reports a change only when the value
                // differs. Assigning the current ID, for example 5 over 5, raises no
                // notifications.
                if ((_xID != value)) {
                    ReportPropertyChanging("xID");
                    _xID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("xID");
                }
            }
        }
        private long _xID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> xServerID {
            get {
                return _xServerID;
            }
            set {
                // Null is accepted here. This setter reports a change even when the new value
                // equals the old one.
                ReportPropertyChanging("xServerID");
                _xServerID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xServerID");
            }
        }
        private Nullable<long> _xServerID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string xEmail {
            get {
                return _xEmail;
            }
            set {
                ReportPropertyChanging("xEmail");
                // The second SetValidValue argument marks the string as nullable, so null is
                // stored as is. The same holds for xPassword, xName and xCity.
                _xEmail = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("xEmail");
            }
        }
        private string _xEmail;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string xPassword {
            get {
                return _xPassword;
            }
            set {
                ReportPropertyChanging("xPassword");
                _xPassword = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("xPassword");
            }
        }
        private string _xPassword;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool xGender {
            get {
                return _xGender;
            }
            set {
                // ReportPropertyChanging comes before the field assignment and
                // ReportPropertyChanged after it. That order lets the change tracker read the old
                // value before the field changes, then the new one.
                ReportPropertyChanging("xGender");
                _xGender = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xGender");
            }
        }
        private bool _xGender;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string xName {
            get {
                return _xName;
            }
            set {
                ReportPropertyChanging("xName");
                _xName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("xName");
            }
        }
        private string _xName;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> xStateID {
            // Stored as a plain nullable long; this class has no navigation property for it, so no
            // related row is checked here.
            get {
                return _xStateID;
            }
            set {
                ReportPropertyChanging("xStateID");
                _xStateID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xStateID");
            }
        }
        private Nullable<long> _xStateID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string xCity {
            get {
                return _xCity;
            }
            set {
                ReportPropertyChanging("xCity");
                _xCity = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("xCity");
            }
        }
        private string _xCity;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public double xRate {
            get {
                return _xRate;
            }
            set {
                ReportPropertyChanging("xRate");
                // No range is enforced on the rate; for a non-nullable double, SetValidValue
                // passes the value straight through.
                _xRate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xRate");
            }
        }
        private double _xRate;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool xVIP {
            // xVIP and the three Allow flags below are required booleans. They are false in an
            // instance built with new unless a setter assigns them, whereas CreatetblAccount
            // always assigns all four.
            get {
                return _xVIP;
            }
            set {
                ReportPropertyChanging("xVIP");
                _xVIP = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xVIP");
            }
        }
        private bool _xVIP;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool xAllowUpgrade {
            get {
                return _xAllowUpgrade;
            }
            set {
                ReportPropertyChanging("xAllowUpgrade");
                _xAllowUpgrade = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xAllowUpgrade");
            }
        }
        private bool _xAllowUpgrade;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool xAllowReview {
            get {
                return _xAllowReview;
            }
            set {
                ReportPropertyChanging("xAllowReview");
                _xAllowReview = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xAllowReview");
            }
        }
        private bool _xAllowReview;

        /// <summary>
        /// The setter is the only path that both changes the field and notifies the tracker.
        /// Writing _xAllowRate directly, or any other backing field, would skip change tracking, so
        /// SaveChanges would not see the edit.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool xAllowRate {
            get {
                return _xAllowRate;
            }
            set {
                ReportPropertyChanging("xAllowRate");
                _xAllowRate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("xAllowRate");
            }
        }
        private bool _xAllowRate;
    }
}
