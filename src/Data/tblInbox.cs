/*
 * Holds one row of the dbModel tblInbox entity as an Entity Framework EntityObject that an object
 * context can materialize, track and save, and that the data contract serializer can carry. Each
 * setter reports the change before and after writing its private field, so the tracker sees the
 * old and new values in that order. CreatetblInbox sets the key, the only non-nullable column, and
 * the other six columns start as null.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Drabera.Data
{
	/// <summary>
	/// IsReference = true makes the serializer keep object identity, so an instance reached twice
	/// in one graph is written once and then referenced. The EdmEntityType names tie this class to
	/// its model type.
	/// </summary>
	[Serializable, DataContract(IsReference = true), EdmEntityType(NamespaceName = "dbModel", Name = "tblInbox")]
	public class tblInbox : global::System.Data.Objects.DataClasses.EntityObject
	{
		/// <summary>
		/// Writing this field directly instead of through xID would change the key without
		/// notifying the change tracker.
		/// </summary>
		private long _xID;

		private DateTime? _xCreateDate;

		private long? _xFrom;

		private string _xFromAccountName;

		private string _xSubject;

		private string _xBody;

		private bool? _xUnread;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static tblInbox CreatetblInbox(long xID)
		{
			// This runs the xID setter. For xID = 0 the guard compares it with the default 0, so
			// it neither writes nor notifies. Any other value is written and reported.
			tblInbox entity = new tblInbox();
			entity.xID = xID;
			return entity;
		}

		[EdmScalarProperty(EntityKeyProperty=true, IsNullable=false), DataMember]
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
				// Reassigning the current key does nothing and raises no notifications. The other
				// setters here have no such check and report a change even when the new value
				// equals the old one.
				if (this._xID != value)
				{
					// The changing notice must come before the write so the tracker can record the
					// original value. The member argument is the string returned by the external
					// lookup call.
					this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17642));
					this._xID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17652));
				}
			}
		}

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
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
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17662));
				this._xCreateDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17688));
			}
		}

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
		public long? xFrom
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xFrom;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17714));
				this._xFrom = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17728));
			}
		}

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
		public string xFromAccountName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xFromAccountName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17742));
				// Passing true lets SetValidValue accept null, matching IsNullable=true on the
				// attribute. With false, a null would throw instead of being stored.
				this._xFromAccountName = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17778));
			}
		}

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true), DataMember]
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
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17814));
				this._xSubject = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17834));
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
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
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17854));
				this._xBody = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17868));
			}
		}

		[DataMember, EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		public bool? xUnread
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._xUnread;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ReportPropertyChanging(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17882));
				// Null is kept apart from false, so anyone reading xUnread has three states to
				// handle.
				this._xUnread = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged(MnOEuAiamskIBxFnpD.ziilwig3cq8SfUHjC2.X0pJViyCW8(17900));
			}
		}

		/// <summary>
		/// Leaves xID at 0 and all nullable members null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public tblInbox()
		{
		}
	}
}
