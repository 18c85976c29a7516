namespace Drabera.RubiServer
{
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Runtime.CompilerServices;
	using System.Web.Services;
	using System.ComponentModel;
	using global::System;
	using global::System.Xml.Serialization;


	/// <remarks />
	[DesignerCategory("code")]
	[DebuggerStepThrough]
	[GeneratedCode("System.Xml", "4.0.30319.17929")]
	[Serializable]
	[XmlType(Namespace = "http://service.example/")]
	public class ClientAdsData
	{
		private int idField;

		private DateTime lastEditDateField;

		private long expireAfterField;

		private bool forAllAccessField;

		private int durationField;

		private int viewToUserCountField;

		private bool superField;

		private string libURLField;

		private long libFileSizeField;

		private string linkField;

		/// <remarks />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ClientAdsData()
		{
		}

		/// <remarks />
		public int ID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return idField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				idField = value;
			}
		}

		/// <remarks />
		public DateTime LastEditDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return lastEditDateField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				lastEditDateField = value;
			}
		}

		/// <remarks />
		public long ExpireAfter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return expireAfterField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				expireAfterField = value;
			}
		}

		/// <remarks />
		public bool ForAllAccess
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return forAllAccessField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				forAllAccessField = value;
			}
		}

		/// <remarks />
		public int Duration
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return durationField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				durationField = value;
			}
		}

		/// <remarks />
		public int ViewToUserCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return viewToUserCountField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				viewToUserCountField = value;
			}
		}

		/// <remarks />
		public bool Super
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return superField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				superField = value;
			}
		}

		/// <remarks />
		public string LibURL
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return libURLField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				libURLField = value;
			}
		}

		/// <remarks />
		public long LibFileSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return libFileSizeField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				libFileSizeField = value;
			}
		}

		/// <remarks />
		public string Link
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return linkField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				linkField = value;
			}
		}
	}

	/// <remarks />
	[DebuggerStepThrough]
	[GeneratedCode("System.Xml", "4.0.30319.17929")]
	[Serializable]
	[XmlType(Namespace = "http://service.example/")]
	[DesignerCategory("code")]
	public class SyncResponseData
	{
		private ClientAdsData[] newAdsListField;

		private ExpressionClientData[] newExpListField;

		private ExpressionTypeData[] newExpTypeListField;

		private MessageClientData[] newMessageListField;

		private float? latestVersionField;

		private string patchDownloadLinkField;

		private string userDataField;

		/// <remarks />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SyncResponseData()
		{
		}

		/// <remarks />
		public ClientAdsData[] NewAdsList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return newAdsListField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				newAdsListField = value;
			}
		}

		/// <remarks />
		public ExpressionClientData[] NewExpList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return newExpListField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				newExpListField = value;
			}
		}

		/// <remarks />
		public ExpressionTypeData[] NewExpTypeList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return newExpTypeListField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				newExpTypeListField = value;
			}
		}

		/// <remarks />
		public MessageClientData[] NewMessageList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return newMessageListField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				newMessageListField = value;
			}
		}

		/// <remarks />
		[XmlElement(IsNullable = true)]
		public float? LatestVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return latestVersionField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				latestVersionField = value;
			}
		}

		/// <remarks />
		public string PatchDownloadLink
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return patchDownloadLinkField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				patchDownloadLinkField = value;
			}
		}

		/// <remarks />
		public string UserData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return userDataField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				userDataField = value;
			}
		}
	}

	/// <remarks />
	[GeneratedCode("System.Xml", "4.0.30319.17929")]
	[DebuggerStepThrough]
	[Serializable]
	[XmlType(Namespace = "http://service.example/")]
	[DesignerCategory("code")]
	public class ExpressionClientData
	{
		private int idField;

		private DateTime createDateField;

		private DateTime lastEditDateField;

		private int reviewForExpIDField;

		private int expTypeIDField;

		private string userExpTypeNameField;

		private int fromField;

		private string fromAccountNameField;

		private string enField;

		private string faField;

		private float rateField;

		/// <remarks />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExpressionClientData()
		{
		}

		/// <remarks />
		public int ID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return idField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				idField = value;
			}
		}

		/// <remarks />
		public DateTime CreateDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return createDateField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				createDateField = value;
			}
		}

		/// <remarks />
		public DateTime LastEditDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return lastEditDateField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				lastEditDateField = value;
			}
		}

		/// <remarks />
		public int ReviewForExpID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return reviewForExpIDField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				reviewForExpIDField = value;
			}
		}

		/// <remarks />
		public int ExpTypeID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return expTypeIDField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				expTypeIDField = value;
			}
		}

		/// <remarks />
		public string UserExpTypeName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return userExpTypeNameField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				userExpTypeNameField = value;
			}
		}

		/// <remarks />
		public int From
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return fromField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				fromField = value;
			}
		}

		/// <remarks />
		public string FromAccountName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return fromAccountNameField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				fromAccountNameField = value;
			}
		}

		/// <remarks />
		public string EN
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return enField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				enField = value;
			}
		}

		/// <remarks />
		public string FA
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return faField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				faField = value;
			}
		}

		/// <remarks />
		public float Rate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return rateField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				rateField = value;
			}
		}
	}

	/// <remarks />
	[GeneratedCode("System.Xml", "4.0.30319.17929")]
	[Serializable]
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://service.example/")]
	[DesignerCategory("code")]
	public class MessageClientData
	{
		private DateTime createDateField;

		private int fromField;

		private string fromAccountNameField;

		private int toField;

		private MessageType typeField;

		private string subjectField;

		private string bodyField;

		/// <remarks />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MessageClientData()
		{
		}

		/// <remarks />
		public DateTime CreateDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return createDateField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				createDateField = value;
			}
		}

		/// <remarks />
		public int From
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return fromField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				fromField = value;
			}
		}

		/// <remarks />
		public string FromAccountName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return fromAccountNameField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				fromAccountNameField = value;
			}
		}

		/// <remarks />
		public int To
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return toField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				toField = value;
			}
		}

		/// <remarks />
		public MessageType Type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return typeField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				typeField = value;
			}
		}

		/// <remarks />
		public string Subject
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return subjectField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				subjectField = value;
			}
		}

		/// <remarks />
		public string Body
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return bodyField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				bodyField = value;
			}
		}
	}

	/// <remarks />
	[XmlType(Namespace = "http://service.example/")]
	[DebuggerStepThrough]
	[GeneratedCode("System.Xml", "4.0.30319.17929")]
	[Serializable]
	[DesignerCategory("code")]
	public class SyncResult
	{
		private ResultStatus statusField;

		private SyncResponseData dataField;

		/// <remarks />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SyncResult()
		{
		}

		/// <remarks />
		public ResultStatus Status
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return statusField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				statusField = value;
			}
		}

		/// <remarks />
		public SyncResponseData Data
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return dataField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				dataField = value;
			}
		}
	}

	/// <remarks />
	[XmlType(Namespace = "http://service.example/")]
	[GeneratedCode("System.Xml", "4.0.30319.17929")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[Serializable]
	public class ExpressionRateData
	{
		private int idField;

		private float rateField;

		/// <remarks />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExpressionRateData()
		{
		}

		/// <remarks />
		public int ID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return idField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				idField = value;
			}
		}

		/// <remarks />
		public float Rate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return rateField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				rateField = value;
			}
		}
	}

	/// <remarks />
	[DebuggerStepThrough]
	[XmlType(Namespace = "http://service.example/")]
	[GeneratedCode("System.Xml", "4.0.30319.17929")]
	[Serializable]
	[DesignerCategory("code")]
	public class SyncRequestUserData
	{
		private string userDataField;

		private float versionField;

		private DateTime? lastAdsEditDateField;

		private DateTime? lastExpEditDateField;

		private DateTime? lastExpTypeEditDateField;

		private ExpressionRateData[] userExpRateListField;

		private ExpressionClientData[] userExpListField;

		private MessageClientData[] userMsgListField;

		/// <remarks />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SyncRequestUserData()
		{
		}

		/// <remarks />
		public string UserData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return userDataField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				userDataField = value;
			}
		}

		/// <remarks />
		public float Version
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return versionField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				versionField = value;
			}
		}

		/// <remarks />
		[XmlElement(IsNullable = true)]
		public DateTime? LastAdsEditDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return lastAdsEditDateField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				lastAdsEditDateField = value;
			}
		}

		/// <remarks />
		[XmlElement(IsNullable = true)]
		public DateTime? LastExpEditDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return lastExpEditDateField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				lastExpEditDateField = value;
			}
		}

		/// <remarks />
		[XmlElement(IsNullable = true)]
		public DateTime? LastExpTypeEditDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return lastExpTypeEditDateField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				lastExpTypeEditDateField = value;
			}
		}

		/// <remarks />
		public ExpressionRateData[] UserExpRateList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return userExpRateListField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				userExpRateListField = value;
			}
		}

		/// <remarks />
		public ExpressionClientData[] UserExpList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return userExpListField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				userExpListField = value;
			}
		}

		/// <remarks />
		public MessageClientData[] UserMsgList
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return userMsgListField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				userMsgListField = value;
			}
		}
	}

	/// <remarks />
	[XmlType(Namespace = "http://service.example/")]
	[GeneratedCode("System.Xml", "4.0.30319.17929")]
	[Serializable]
	[DesignerCategory("code")]
	[DebuggerStepThrough]
	public class LoginResult
	{
		private ResultStatus statusField;

		private string accountDataField;

		/// <remarks />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LoginResult()
		{
		}

		/// <remarks />
		public ResultStatus Status
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return statusField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				statusField = value;
			}
		}

		/// <remarks />
		public string AccountData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return accountDataField;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				accountDataField = value;
			}
		}
	}

	/// <remarks />
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("System.Web.Services", "4.0.30319.17929")]
	public class CheckoutCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		/// <remarks />
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CheckoutCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		/// <remarks />
		public CheckoutResult Result
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				RaiseExceptionIfNecessary();
				return (CheckoutResult)results[0];
			}
		}
	}

	/// <remarks />
	[DesignerCategory("code")]
	[DebuggerStepThrough]
	[GeneratedCode("System.Web.Services", "4.0.30319.17929")]
	public class ReportErrorCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		/// <remarks />
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ReportErrorCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		/// <remarks />
		public ResultStatus? Result
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				RaiseExceptionIfNecessary();
				return (ResultStatus?)(results[0]);
			}
		}
	}

	/// <remarks />
	[GeneratedCode("System.Web.Services", "4.0.30319.17929")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	public class RegisterCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		/// <remarks />
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RegisterCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		/// <remarks />
		public ResultStatus? Result
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				RaiseExceptionIfNecessary();
				return (ResultStatus?)(results[0]);
			}
		}
	}

	/// <remarks />
	[GeneratedCode("System.Web.Services", "4.0.30319.17929")]
	[DesignerCategory("code")]
	[DebuggerStepThrough]
	public class SaveChangesCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		/// <remarks />
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SaveChangesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		/// <remarks />
		public ResultStatus? Result
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				RaiseExceptionIfNecessary();
				return (ResultStatus?)(results[0]);
			}
		}
	}

	/// <remarks />
	[GeneratedCode("System.Web.Services", "4.0.30319.17929")]
	[DesignerCategory("code")]
	[DebuggerStepThrough]
	public class LoginCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		/// <remarks />
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LoginCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		/// <remarks />
		public LoginResult Result
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				RaiseExceptionIfNecessary();
				return (LoginResult)results[0];
			}
		}
	}

	/// <remarks />
	[GeneratedCode("System.Web.Services", "4.0.30319.17929")]
	[DesignerCategory("code")]
	[DebuggerStepThrough]
	public class SyncCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		/// <remarks />
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SyncCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		/// <remarks />
		public SyncResult Result
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				RaiseExceptionIfNecessary();
				return (SyncResult)results[0];
			}
		}
	}
}
