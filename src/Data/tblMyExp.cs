/*
 * Holds one row of the dbModel tblMyExp entity as an Entity Framework EntityObject that an object
 * context can materialize, track and save. Each setter wraps its field write in
 * ReportPropertyChanging and ReportPropertyChanged, so change tracking depends on going through
 * the properties rather than the fields. The six non-nullable columns are the key, four bool flags
 * and the double xRate. They are exactly the parameters of CreatetblMyExp, so that factory returns
 * an instance with every required value set. The other seven columns are nullable and start as
 * null.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Drabera.Data
{
	/// <summary>
	/// IsReference = true keeps object identity through data contract serialization. The
	/// EdmEntityType names bind this class to its model type.
	/// </summary>
	[Serializable, DataContract(IsReference = true), EdmEntityType(NamespaceName = "dbModel", Name = "tblMyExp")]
	public class tblMyExp : global::System.Data.Objects.DataClasses.EntityObject
	{
		private long _xID;

		/// <summary>
		/// Non-nullable bool fields like this one start as false on a new instance, so an unset
		/// flag reads the same as an explicit false.
		/// </summary>
		private bool _xUnadvisedImport;

		private DateTime? _xCreateDate;

		private DateTime? _xLastVisitDate;

		private long? _xReviewForServerID;

		private long? _xExpTypeID;

		private string _xUserExpTypeName;

		private string _xEN;

		private string _xFA;

		/// <summary>
		/// Non-nullable double, 0.0 on a new instance. Nothing in this class checks its range.
		/// </summary>
		private double _xRate;

		private bool _xUserRated;

		private bool _xDeleted;

		private bool _xSubmited;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static tblMyExp CreatetblMyExp(long xID, bool xUnadvisedImport, double xRate, bool xUserRated, bool xDeleted, bool xSubmited)
		{
			// Each assignment runs the matching setter. For example, CreatetblMyExp(5, false, 0.0,
			// false, false, false) writes and reports xID because 5 differs from the default 0.
			// The five other setters report a change too, even though their values equal the
			// defaults, because they have no equality guard.
			tblMyExp entity = new tblMyExp();
			entity.xID = xID;
			entity.xUnadvisedImport = xUnadvisedImport;
			entity.xRate = xRate;
			entity.xUserRated = xUserRated;
			entity.xDeleted = xDeleted;
			entity.xSubmited = xSubmited;
			return entity;
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
		public long xID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Only the key setter skips the write when the value is unchanged, so reassigning
				// the same key raises no notifications.
				if (this._xID != value)
				{
					// The changing notice comes before the write so the tracker can record the
					// original value, and the changed notice follows it. The member argument comes
					// from the external lookup call.
					this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17918));
					this._xID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17928));
				}
			}
		}

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
		public bool xUnadvisedImport
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xUnadvisedImport;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// No equality check here: setting the current value still reports a change.
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17938));
				this._xUnadvisedImport = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17974));
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		public DateTime? xCreateDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xCreateDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18010));
				this._xCreateDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18036));
			}
		}

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
		public DateTime? xLastVisitDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xLastVisitDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18062));
				this._xLastVisitDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18094));
			}
		}

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
		public long? xReviewForServerID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xReviewForServerID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18126));
				this._xReviewForServerID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18166));
			}
		}

		/// <summary>
		/// xExpTypeID and xUserExpTypeName are both nullable and set independently. Nothing here
		/// requires one when the other is absent.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
		public long? xExpTypeID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xExpTypeID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18206));
				this._xExpTypeID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18230));
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		public string xUserExpTypeName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xUserExpTypeName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18254));
				// The true argument lets SetValidValue store null, matching IsNullable=true. The
				// same holds for xEN and xFA.
				this._xUserExpTypeName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18290));
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		public string xEN
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xEN;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18326));
				this._xEN = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18336));
			}
		}

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
		public string xFA
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xFA;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18346));
				this._xFA = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18356));
			}
		}

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
		public double xRate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xRate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18366));
				// SetValidValue returns the double as given, so any value, negative ones included,
				// is stored unchanged.
				this._xRate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18380));
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		public bool xUserRated
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xUserRated;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18394));
				this._xUserRated = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18418));
			}
		}

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false), DataMember]
		public bool xDeleted
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xDeleted;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18442));
				this._xDeleted = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18462));
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		public bool xSubmited
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xSubmited;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18482));
				this._xSubmited = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18504));
			}
		}

		/// <summary>
		/// Called by CreatetblMyExp. It sets nothing, so the six required columns keep their
		/// defaults until they are assigned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public tblMyExp()
		{
		}
	}
}
