/*
 * Holds one row of the dbModel tblOutbox entity as an Entity Framework EntityObject for an object
 * context to materialize, track and save. Every setter reports the change before and after writing
 * its field, and the xID setter does so only when the key actually changes. CreatetblOutbox sets
 * the key, the only non-nullable column, and the six other columns start as null.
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
	[Serializable, DataContract(IsReference = true), EdmEntityType(NamespaceName = "dbModel", Name = "tblOutbox")]
	public class tblOutbox : global::System.Data.Objects.DataClasses.EntityObject
	{
		private long _xID;

		private DateTime? _xUserCreateDate;

		private DateTime? _xSubmitDate;

		private short? _xType;

		private long? _xTo;

		private string _xSubject;

		private string _xBody;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static tblOutbox CreatetblOutbox(long xID)
		{
			tblOutbox entity = new tblOutbox();
			// This goes through the setter. CreatetblOutbox(0) leaves the default key untouched
			// and sends no notification, while CreatetblOutbox(7) writes 7 and reports it.
			entity.xID = xID;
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
				// Assigning the current key does nothing, so no changing or changed notice fires
				// for it.
				if (this._xID != value)
				{
					this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18526));
					this._xID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18536));
				}
			}
		}

		/// <summary>
		/// Nothing here orders xUserCreateDate against xSubmitDate. Either may be null or later
		/// than the other.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
		public DateTime? xUserCreateDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xUserCreateDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18546));
				this._xUserCreateDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18580));
			}
		}

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
		public DateTime? xSubmitDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xSubmitDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18614));
				this._xSubmitDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18640));
			}
		}

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
		public short? xType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// short? limits xType to the range -32768 to 32767, or null. Wider integers need
				// an explicit cast before they can be assigned.
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18666));
				this._xType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18680));
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		public long? xTo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xTo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// No equality check: assigning the current xTo value still reports a change.
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18694));
				this._xTo = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18704));
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		public string xSubject
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xSubject;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18714));
				this._xSubject = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18734));
			}
		}

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
		public string xBody
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xBody;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18754));
				// As with xSubject, passing true lets SetValidValue store null, matching
				// IsNullable=true.
				this._xBody = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(18768));
			}
		}

		/// <summary>
		/// Called by CreatetblOutbox. It sets nothing, so xID starts at 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public tblOutbox()
		{
		}
	}
}
