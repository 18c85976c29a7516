/*
 * Keeps a local store of vocabulary expressions in RubiDB and converts its rows to ExpressionData
 * objects for the rest of the program. Entries from RubiServer go into tblExps, where
 * AddNewExpList inserts or overwrites them by server id. Entries the user adds, edits, rates and
 * deletes go into tblMyExps. Each public method opens its own connection and saves before
 * returning, so no connection or unsaved change is shared between calls, and the only shared state
 * is the static _shownCount used by GetNext. Pending rows come from GetUnSubmitedUserExp or
 * GetUserRateUnSubmitedExp, and the caller then passes them to the matching Set method to mark
 * them done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Drabera.Data;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Drabera.RubiServer;


namespace Drabera.Logic
{
	/// <summary>
	/// All members are static, so callers use the class without creating an instance, and the
	/// nested types carry rows to callers.
	/// </summary>
	public class ExpressionManager
	{


		#region Classes..

		/// <summary>
		/// Holds one row from either table, and IsUserExp is true only for rows read from
		/// tblMyExps. Only EN and FA raise PropertyChanged, so a bound view does not see changes
		/// made through any other setter.
		/// </summary>
		public class ExpressionData : INotifyPropertyChanged
		{
			private int _id;
			private int _serverId;
			private int _reviewForServerId;
			private DateTime _createDate;
			private int _expTypeId;
			private string _userExpTypeName;
			private int _from;
			private string _fromAccountName;
			private string _en;
			private string _fa;
			private float _rate;
			private bool _userRated;
			private bool _userRateSubmited;
			private bool _isUserExp;

			public int ID { get => _id; set => _id = value; }

			public int ServerID { get => _serverId; set => _serverId = value; }

			public int ReviewForServerID { get => _reviewForServerId; set => _reviewForServerId = value; }

			public DateTime CreateDate { get => _createDate; set => _createDate = value; }

			/// <summary>
			/// Converts CreateDate to the Jalali calendar twice, once for ShortDate and once for
			/// Time, and joins the two with a single space.
			/// </summary>
			public string CreateDateTimePersian => Utility.GregorianToJalaliDate(this.CreateDate).ShortDate + " " + Utility.GregorianToJalaliDate(this.CreateDate).Time;

			public string CreateDatePersian => Utility.GregorianToJalaliDate(this.CreateDate).ShortDate;

			public int ExpTypeID { get => _expTypeId; set => _expTypeId = value; }

			public string UserExpTypeName { get => _userExpTypeName; set => _userExpTypeName = value; }

			public int From { get => _from; set => _from = value; }

			public string FromAccountName { get => _fromAccountName; set => _fromAccountName = value; }

			public string EN
			{
				get => _en;
				set
				{
					_en = value;
					NotifChanged("EN");
				}
			}

			public string FA
			{
				get => _fa;
				set
				{
					_fa = value;
					NotifChanged("FA");
				}
			}

			public float Rate { get => _rate; set => _rate = value; }

			public bool UserRated { get => _userRated; set => _userRated = value; }

			public bool UserRateSubmited { get => _userRateSubmited; set => _userRateSubmited = value; }

			public bool IsUserExp { get => _isUserExp; set => _isUserExp = value; }


			/// <summary>
			/// The name passed in must match the property's name exactly, or bindings will not
			/// update.
			/// </summary>
			private void NotifChanged(string name) => 
				this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

			public event PropertyChangedEventHandler PropertyChanged;
		}

		/// <summary>
		/// ToString returns Name, so a list control bound to these objects shows the type name.
		/// </summary>
		public class ExpressionType
		{
			private int _id;
			private string _name;

			public int ID { get => _id; set => _id = value; }

			public string Name { get => _name; set => _name = value; }

			public override string ToString() => this.Name;
		}

		#endregion


		/// <summary>
		/// Counts the entries GetNext has returned from its normal pick. The count lives only in
		/// memory for the whole process, is compared to Config.MaxShowExpDaily by exact equality,
		/// and is set back to 0 only inside GetNext.
		/// </summary>
		private static int _shownCount;


		/// <summary>
		/// لغت جدید به لیست در حال مطالعه کاربر اضافه می شود تا جاهای خالی به مرور پر شود
		/// </summary>
		/// <param name="exp"></param>
		public static void CreateUserExp(ExpressionManager.ExpressionData exp)
		{
			// The new row's key is not copied back into exp, so exp.ID stays as the caller set it.
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				tblMyExp entity = new tblMyExp();
				entity.xCreateDate = DateTime.Now;
				// A value of zero or below is stored as null, and readers map null back to 0.
				entity.xReviewForServerID = exp.ReviewForServerID > 0 ? exp.ReviewForServerID : (long?)null;
				entity.xExpTypeID = exp.ExpTypeID > 0 ? exp.ExpTypeID : (long?)null;
				entity.xUserExpTypeName = exp.UserExpTypeName;
				entity.xEN = exp.EN;
				entity.xFA = exp.FA;
				entity.xUnadvisedImport = false;
				entity.xDeleted = false;
				// A false xSubmited puts the row in the queue read by GetUnSubmitedUserExp.
				entity.xSubmited = false;
				rubiDb.tblMyExps.AddObject(entity);
				rubiDb.SaveChanges();
			}
		}

		public static ObservableCollection<ExpressionManager.ExpressionData> GetUserExpListForView()
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				// Newest first, leaving out deleted rows and rows with xUnadvisedImport set.
				IOrderedQueryable<tblMyExp> source = rubiDb.tblMyExps.Where(exp => !exp.xUnadvisedImport && !exp.xDeleted).OrderByDescending(exp => exp.xCreateDate);
				if (source != null)
				{
					ObservableCollection<ExpressionManager.ExpressionData> expressionDataList = new ObservableCollection<ExpressionManager.ExpressionData>();
					foreach (tblMyExp tblMyExp in source)
					{
						// CreateDate reads xCreateDate.Value, which CreateUserExp always sets.
						expressionDataList.Add(new ExpressionManager.ExpressionData()
						{
							ID = (int)tblMyExp.xID,
							CreateDate = tblMyExp.xCreateDate.Value,
							ReviewForServerID = tblMyExp.xReviewForServerID.HasValue ? (int)tblMyExp.xReviewForServerID.Value : 0,
							ExpTypeID = tblMyExp.xExpTypeID.HasValue ? (int)tblMyExp.xExpTypeID.Value : 0,
							UserExpTypeName = tblMyExp.xUserExpTypeName,
							EN = tblMyExp.xEN,
							FA = tblMyExp.xFA,
							Rate = (float)tblMyExp.xRate,
							UserRated = tblMyExp.xUserRated,
							IsUserExp = true
						});
					}
					// With no rows the method returns null, not an empty collection, so callers
					// must check for null.
					if (expressionDataList.Count > 0)
						return expressionDataList;
				}
			}
			return null;
		}


		/// <summary>
		/// بروز آوری اطلاعات یک لغت اضافه شده
		/// </summary>
		/// <param name="userExp"></param>
		public static void UpdateUserExp(ExpressionManager.ExpressionData userExp)
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				// If no row has this ID, nothing is changed.
				tblMyExp tblMyExp = rubiDb.tblMyExps.Where(m => m.xID == userExp.ID).FirstOrDefault();
				if (tblMyExp != null)
				{
					tblMyExp.xReviewForServerID = userExp.ReviewForServerID > 0 ? userExp.ReviewForServerID : (long?)null;
					tblMyExp.xExpTypeID = userExp.ExpTypeID > 0 ? userExp.ExpTypeID : (long?)null;
					tblMyExp.xUserExpTypeName = userExp.UserExpTypeName;
					tblMyExp.xEN = userExp.EN;
					tblMyExp.xFA = userExp.FA;
					// Clearing the last visit makes GetNext order the edited entry like one never
					// shown, and the false xSubmited queues it to be sent again.
					tblMyExp.xLastVisitDate = null;
					tblMyExp.xSubmited = false;
					rubiDb.SaveChanges();
				}
			}
		}


		/// <summary>
		/// امتیاز دادن به لغات اضافه شده توسط کاربر
		/// </summary>
		/// <param name="id"></param>
		/// <param name="rate"></param>
		public static void RateUserExp(int id, float rate)
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				// Only rows not yet rated match, so a second rating of the same entry does
				// nothing.
				tblMyExp tblMyExp = rubiDb.tblMyExps.Where(m => m.xID == id && !m.xUserRated).FirstOrDefault();
				if (tblMyExp != null)
				{
					tblMyExp.xRate = rate;
					tblMyExp.xUserRated = true;
					// Queued for upload again, as RateExp does for a server entry.
					tblMyExp.xSubmited = false;
					rubiDb.SaveChanges();
				}
			}
		}

		public static void DeleteUserExp(int id)
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				tblMyExp tblMyExp = rubiDb.tblMyExps.Where(m => m.xID == id).FirstOrDefault();
				if (tblMyExp != null)
				{
					// The row is only flagged here, which hides it from queries that filter on
					// xDeleted. SetUserExpListHasSubmited removes it for good.
					tblMyExp.xDeleted = true;
					rubiDb.SaveChanges();
				}
			}
		}

		/// <summary>
		/// ایجاد یا بروز آوری لغات ارسال شده از سامانه
		/// </summary>
		/// <param name="expList"></param>
		/// <returns></returns>
		public static int AddNewExpList(RubiServer.ExpressionClientData[] expList)
		{
			// Counts only inserted rows. For example, a batch of 5 where 2 server ids already
			// exist returns 3.
			int newCount = 0;
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				foreach (RubiServer.ExpressionClientData exp in expList)
				{
					// Each entry is matched by server id with its own query. Rows added earlier in
					// the loop are not saved yet, so a server id that appears twice in one batch
					// is inserted twice.
					tblExp tblExp = rubiDb.tblExps.Where(m => m.xServerID == exp.ID).FirstOrDefault();
					if (tblExp != null)
					{
						tblExp.xCreateDate = exp.CreateDate;
						tblExp.xLastEditDate = exp.LastEditDate;
						tblExp.xLastVisitDate = null;
						tblExp.xExpTypeID = exp.ExpTypeID;
						// On update, a From of zero or below is stored as null.
						tblExp.xFrom = exp.From > 0 ? exp.From : (long?)null;
						tblExp.xFromAccountName = exp.FromAccountName;
						tblExp.xEN = exp.EN;
						tblExp.xFA = exp.FA;
						tblExp.xRate = exp.Rate;
						// Server data replaces any local rating: the user-rated flag is cleared
						// and the rating is marked as submitted, so RateExp can rate the entry
						// again.
						tblExp.xUserRated = false;
						tblExp.xUserRateSubmited = true;
						tblExp.xActive = true;
					}
					else
					{
						tblExp entity = new tblExp();
						entity.xServerID = exp.ID;
						entity.xCreateDate = exp.CreateDate;
						entity.xLastEditDate = exp.LastEditDate;
						entity.xLastVisitDate = null;
						entity.xExpTypeID = exp.ExpTypeID;
						entity.xFrom = exp.From;
						entity.xFromAccountName = exp.FromAccountName;
						entity.xEN = exp.EN;
						entity.xFA = exp.FA;
						entity.xRate = exp.Rate;
						entity.xUserRateSubmited = true;
						// xNewGet is set only on rows inserted here.
						entity.xNewGet = true;
						entity.xActive = true;
						rubiDb.tblExps.AddObject(entity);
						++newCount;
					}
				}
				// One save covers the whole batch, so changes reach the database all together at
				// the end.
				rubiDb.SaveChanges();
			}
			return newCount;
		}

		/// <summary>
		/// ایجاد یا بروز آوری نوع لغات ارسال شده از سامانه
		/// </summary>
		/// <param name="expTypeList"></param>
		public static void AddNewExpTypeList(RubiServer.ExpressionTypeData[] expTypeList)
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				foreach (RubiServer.ExpressionTypeData expType in expTypeList)
				{
					// Types are matched by server id, and a matched type has only its name and
					// edit date replaced.
					tblExpType tblExpType = rubiDb.tblExpTypes.Where(m => m.xServerID == expType.ID).FirstOrDefault();
					if (tblExpType != null)
					{
						tblExpType.xLastEditDate = expType.LastEditDate;
						tblExpType.xName = expType.Name;
					}
					else
						rubiDb.tblExpTypes.AddObject(new tblExpType()
						{
							xServerID = expType.ID,
							xLastEditDate = expType.LastEditDate,
							xName = expType.Name
						});
				}
				rubiDb.SaveChanges();
			}
		}

		/// <summary>
		/// برگرداندن لغات به ترتیب
		/// </summary>
		/// <returns></returns>
		public static ExpressionManager.ExpressionData GetNext()
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				// If no user entry is left, control falls through to the server entries below.
				if (Config.OnlyUserExp)
				{
					// Picks the user entry seen least recently. Stamping its visit time just after
					// moves it to the back for the next call.
					tblMyExp tblMyExp = rubiDb.tblMyExps.Where(exp => !exp.xDeleted && !exp.xUnadvisedImport).OrderBy(exp => exp.xLastVisitDate).FirstOrDefault();
					if (tblMyExp != null)
					{
						tblMyExp.xLastVisitDate = DateTime.Now;
						rubiDb.SaveChanges();
						return new ExpressionManager.ExpressionData()
						{
							ID = (int)tblMyExp.xID,
							CreateDate = tblMyExp.xCreateDate.Value,
							ReviewForServerID = tblMyExp.xReviewForServerID.HasValue ? (int)tblMyExp.xReviewForServerID.Value : 0,
							ExpTypeID = tblMyExp.xExpTypeID.HasValue ? (int)tblMyExp.xExpTypeID.Value : 0,
							UserExpTypeName = tblMyExp.xUserExpTypeName,
							EN = tblMyExp.xEN,
							FA = tblMyExp.xFA,
							Rate = (float)tblMyExp.xRate,
							UserRated = tblMyExp.xUserRated,
							IsUserExp = true
						};
					}
				}
				// Once the counter equals the daily maximum, entries are drawn again from those
				// already shown today.
				bool dailyLimitReached = ExpressionManager._shownCount == Config.MaxShowExpDaily;
				DateTime? currentDay = null;
				if (dailyLimitReached)
				{
					DateTime now = DateTime.Now;
					// Midnight of the current day, so only rows visited today pass the filter
					// below.
					currentDay = new DateTime(now.Year, now.Month, now.Day);
					IOrderedQueryable<tblExp> source = rubiDb.tblExps.Where(exp => exp.xActive && exp.xLastVisitDate > currentDay).OrderBy(exp => exp.xLastVisitDate);
					// Random offset with upper bound MaxShowExpDaily / 2 + 1, using integer
					// division. With a maximum of 10 the bound is 6, and with 7 it is 4.
					int skip = Utility.Random.Next(0, Config.MaxShowExpDaily / 2 + 1);
					// If fewer of today's rows exist than the offset, this returns null and the
					// code below resets the counter.
					tblExp tblExp = source.Skip(skip).FirstOrDefault();
					// This path does not increase _shownCount, so later calls keep repeating
					// today's entries until one finds nothing.
					if (tblExp != null)
					{
						// Entries of the ad type are made inactive once shown, so each ad appears
						// only once.
						if (tblExp.xExpTypeID == Config.AdsExpTypeID)
							tblExp.xActive = false;
						tblExp.xLastVisitDate = DateTime.Now;
						rubiDb.SaveChanges();
						return new ExpressionManager.ExpressionData()
						{
							ID = (int)tblExp.xID,
							ServerID = (int)tblExp.xServerID.Value,
							CreateDate = tblExp.xCreateDate.Value,
							ExpTypeID = (int)tblExp.xExpTypeID.Value,
							From = tblExp.xFrom.HasValue ? (int)tblExp.xFrom.Value : 0,
							FromAccountName = tblExp.xFromAccountName,
							EN = tblExp.xEN,
							FA = tblExp.xFA,
							Rate = (float)tblExp.xRate,
							UserRated = tblExp.xUserRated
						};
					}
					// Nothing was found for today, so the counter starts over and the normal pick
					// below runs in the same call.
					ExpressionManager._shownCount = 0;
					dailyLimitReached = false;
				}
				if (!dailyLimitReached)
				{
					// Active entries, oldest visit first.
					IOrderedQueryable<tblExp> source = rubiDb.tblExps.Where(exp => exp.xActive).OrderBy(exp => exp.xLastVisitDate);
					int skip = Utility.Random.Next(0, Config.MaxShowExpDaily / 2 + 1);
					// If the random offset passes the end of the list, the first row is used, so
					// the method returns null only when no row is active.
					tblExp tblExp = source.Skip(skip).FirstOrDefault() ?? source.FirstOrDefault();
					if (tblExp != null)
					{
						if (tblExp.xExpTypeID == Config.AdsExpTypeID)
							tblExp.xActive = false;
						tblExp.xLastVisitDate = DateTime.Now;
						rubiDb.SaveChanges();
						// The counter increases only here, after the visit is saved.
						ExpressionManager._shownCount++;
						return new ExpressionManager.ExpressionData()
						{
							ID = (int)tblExp.xID,
							ServerID = (int)tblExp.xServerID.Value,
							CreateDate = tblExp.xCreateDate.Value,
							ExpTypeID = (int)tblExp.xExpTypeID.Value,
							From = tblExp.xFrom.HasValue ? (int)tblExp.xFrom.Value : 0,
							FromAccountName = tblExp.xFromAccountName,
							EN = tblExp.xEN,
							FA = tblExp.xFA,
							Rate = (float)tblExp.xRate,
							UserRated = tblExp.xUserRated
						};
					}
				}
			}
			return null;
		}

		public static ExpressionManager.ExpressionData GetByID(int id)
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				// Only active rows are found. Like GetNext, a lookup stamps the visit and
				// deactivates an ad, but it leaves _shownCount unchanged.
				tblExp tblExp = rubiDb.tblExps.Where(exp => exp.xActive && exp.xID == id).FirstOrDefault();
				if (tblExp != null)
				{
					if (tblExp.xExpTypeID == Config.AdsExpTypeID)
						tblExp.xActive = false;
					tblExp.xLastVisitDate = DateTime.Now;
					rubiDb.SaveChanges();
					return new ExpressionManager.ExpressionData()
					{
						ID = (int)tblExp.xID,
						ServerID = (int)tblExp.xServerID.Value,
						CreateDate = tblExp.xCreateDate.Value,
						ExpTypeID = (int)tblExp.xExpTypeID.Value,
						From = tblExp.xFrom.HasValue ? (int)tblExp.xFrom.Value : 0,
						FromAccountName = tblExp.xFromAccountName,
						EN = tblExp.xEN,
						FA = tblExp.xFA,
						Rate = (float)tblExp.xRate,
						UserRated = tblExp.xUserRated
					};
				}
			}
			return null;
		}

		/// <summary>
		/// لغت را جستجو می کند
		/// </summary>
		/// <param name="inEn">در لغت فارسی جستجو شود یا لاتین</param>
		/// <param name="onlyMyExp">فقط در لغات کاربر جستجو شود</param>
		/// <param name="findItem">مورد جستجو</param>
		/// <param name="findExpList">نتایج بازگردانده شده</param>
		/// <returns></returns>
		public static bool Find(bool inEn, bool onlyMyExp, string findItem, out List<ExpressionManager.ExpressionData> findExpList)
		{
			findExpList = null;
			// Both kinds of quote are removed from the search text. A null findItem throws here.
			findItem = findItem.Replace("'", "");
			findItem = findItem.Replace("\"", "");
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				if (onlyMyExp)
				{
					IEnumerable<tblMyExp> tblMyExps;
					// The text is passed as a query parameter and wrapped in % for a substring
					// match on FA. Take then caps the number of rows read.
					if (!inEn)
						tblMyExps = rubiDb.ExecuteStoreQuery<tblMyExp>("select * from tblMyExp where  (xDeleted=0 and xUnadvisedImport=0) and xFA LIKE {0} order by  xLastVisitDate", "%" + findItem + "%").Take(Config.MaxFindResult);
					else
						tblMyExps = rubiDb.tblMyExps.Where(exp => !exp.xDeleted && !exp.xUnadvisedImport && exp.xEN.Contains(findItem)).OrderBy(exp => exp.xLastVisitDate).Take(Config.MaxFindResult).ToList();
					// With no matches the method returns false, but findExpList is then an empty
					// list, not null.
					if (tblMyExps != null)
					{
						findExpList = new List<ExpressionManager.ExpressionData>();
						foreach (tblMyExp tblMyExp in tblMyExps)
						{
							findExpList.Add(new ExpressionManager.ExpressionData()
							{
								ID = (int)tblMyExp.xID,
								CreateDate = tblMyExp.xCreateDate.Value,
								ReviewForServerID = tblMyExp.xReviewForServerID.HasValue ? (int)tblMyExp.xReviewForServerID.Value : 0,
								ExpTypeID = tblMyExp.xExpTypeID.HasValue ? (int)tblMyExp.xExpTypeID.Value : 0,
								UserExpTypeName = tblMyExp.xUserExpTypeName,
								EN = tblMyExp.xEN,
								FA = tblMyExp.xFA,
								Rate = (float)tblMyExp.xRate,
								UserRated = tblMyExp.xUserRated,
								IsUserExp = true
							});
						}
						if (findExpList.Count > 0)
							return true;
					}
					return false;
				}
				IEnumerable<tblExp> tblExps;
				// Matches findItem as a whole word in FA. With "ab", the values "x ab y", "x ab",
				// "ab y" and "ab" match, but "abc" does not.
				if (!inEn)
					tblExps = rubiDb.ExecuteStoreQuery<tblExp>("select * from tblExp where xActive=1 and (xFA LIKE {0} or xFA LIKE {1} or xFA LIKE {2} or xFA={3}) order by xLastVisitDate ", "% " + findItem + " %", "% " + findItem, findItem + " %", findItem).Take(Config.MaxFindResult);
				else
					tblExps = rubiDb.tblExps.Where(exp => exp.xActive && exp.xEN.Contains(findItem)).OrderBy(exp => exp.xLastVisitDate).Take(Config.MaxFindResult);
				if (tblExps != null)
				{
					findExpList = new List<ExpressionManager.ExpressionData>();
					foreach (tblExp tblExp in tblExps)
					{
						findExpList.Add(new ExpressionManager.ExpressionData()
						{
							ID = (int)tblExp.xID,
							ServerID = (int)tblExp.xServerID.Value,
							CreateDate = tblExp.xCreateDate.Value,
							ExpTypeID = (int)tblExp.xExpTypeID.Value,
							From = tblExp.xFrom.HasValue ? (int)tblExp.xFrom.Value : 0,
							FromAccountName = tblExp.xFromAccountName,
							EN = tblExp.xEN,
							FA = tblExp.xFA,
							Rate = (float)tblExp.xRate,
							UserRated = tblExp.xUserRated
						});
					}
					if (findExpList.Count > 0)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// امتیاز دادن و حفظ امتیاز از طریق دامنه
		/// </summary>
		/// <param name="id"></param>
		/// <param name="rate"></param>
		public static void RateExp(int id, float rate)
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				// Only an entry not rated yet takes a rating. The false xUserRateSubmited queues
				// it for GetUserRateUnSubmitedExp until SetExpListHasUserRateSubmited marks it.
				tblExp tblExp = rubiDb.tblExps.Where(m => m.xID == id && !m.xUserRated).FirstOrDefault();
				if (tblExp != null)
				{
					tblExp.xRate = rate;
					tblExp.xUserRated = true;
					tblExp.xUserRateSubmited = false;
					rubiDb.SaveChanges();
				}
			}
		}

		public static List<ExpressionManager.ExpressionType> GetExpressionTypeList()
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				// Reads every type with no filter or order, and returns an empty list, not null,
				// when the table is empty.
				IQueryable<tblExpType> source = rubiDb.tblExpTypes.Select(m => m);
				if (source != null)
				{
					List<ExpressionManager.ExpressionType> expressionTypeList = new List<ExpressionManager.ExpressionType>();
					foreach (tblExpType tblExpType in source)
					{
						// Listed by server id, as expressions store their type.
						expressionTypeList.Add(new ExpressionManager.ExpressionType()
						{
							ID = (int)tblExpType.xServerID.Value,
							Name = tblExpType.xName
						});
					}
					return expressionTypeList;
				}
			}
			return null;
		}

		public static string GetExpressionTypeName(int id)
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				// Looks the type up by server id, the id expressions store, and returns null when
				// none matches.
				tblExpType tblExpType = rubiDb.tblExpTypes.Where(f => f.xServerID == id).FirstOrDefault();
				if (tblExpType != null)
					return tblExpType.xName;
			}
			return null;
		}

		public static DateTime? GetLastExpEditDate()
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				// Takes the latest xLastEditDate among all server rows, inactive ones included. It
				// returns null when the table is empty or that value is null.
				tblExp tblExp = rubiDb.tblExps.OrderByDescending(exp => exp.xLastEditDate).FirstOrDefault();
				if (tblExp != null)
					return tblExp.xLastEditDate;
			}
			return null;
		}

		public static DateTime? GetLastExpTypeEditDate()
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				// Same as GetLastExpEditDate, but over the stored expression types.
				tblExpType tblExpType = rubiDb.tblExpTypes.OrderByDescending(exp => exp.xLastEditDate).FirstOrDefault();
				if (tblExpType != null)
					return tblExpType.xLastEditDate;
			}
			return null;
		}

		public static void SetExpListHasUserRateSubmited(ExpressionManager.ExpressionData[] expList)
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				foreach (ExpressionManager.ExpressionData exp in expList)
				{
					// Matches by local ID, not ServerID. IDs with no row are skipped, and a single
					// save follows the loop.
					tblExp tblExp = rubiDb.tblExps.Where(exp2 => exp2.xID == exp.ID).FirstOrDefault();
					if (tblExp != null)
						tblExp.xUserRateSubmited = true;
				}
				rubiDb.SaveChanges();
			}
		}


		public static ExpressionManager.ExpressionData[] GetUserRateUnSubmitedExp(int maximum)
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				// No order is given, so which rows fall within maximum is left to the database.
				// Only ID, ServerID and Rate are filled in.
				IQueryable<tblExp> source = rubiDb.tblExps.Where(exp => !exp.xUserRateSubmited).Take(maximum);
				if (source != null)
				{
					List<ExpressionManager.ExpressionData> expressionDataList = new List<ExpressionManager.ExpressionData>();
					foreach (tblExp tblExp in source)
					{
						expressionDataList.Add(new ExpressionManager.ExpressionData()
						{
							ID = (int)tblExp.xID,
							ServerID = (int)tblExp.xServerID.Value,
							Rate = (float)tblExp.xRate
						});
					}
					// Returns an empty array, not null, when nothing is pending.
					return expressionDataList.ToArray();
				}
			}
			return null;
		}

		public static void SetUserExpListHasSubmited(ExpressionManager.ExpressionData[] userExpList)
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				foreach (ExpressionManager.ExpressionData userExp in userExpList)
				{
					tblMyExp tblMyExp = rubiDb.tblMyExps.Where(exp => exp.xID == userExp.ID).FirstOrDefault();
					if (tblMyExp != null)
					{
						// Flagged deleted rows are removed from the table here. All other rows are
						// marked submitted so they leave the pending queue.
						if (tblMyExp.xDeleted)
							rubiDb.tblMyExps.DeleteObject(tblMyExp);
						else
							tblMyExp.xSubmited = true;
					}
				}
				rubiDb.SaveChanges();
			}
		}

		public static ExpressionManager.ExpressionData[] GetUnSubmitedUserExp(int maximum)
		{
			using (RubiDB rubiDb = RubiDB.Connect())
			{
				// Oldest first, capped at maximum. The filter keeps rows flagged deleted, so
				// SetUserExpListHasSubmited can remove them once they are passed back.
				IQueryable<tblMyExp> source = rubiDb.tblMyExps.Where(exp => !exp.xSubmited).OrderBy(exp => exp.xCreateDate).Take(maximum);
				if (source != null)
				{
					List<ExpressionManager.ExpressionData> expressionDataList = new List<ExpressionManager.ExpressionData>();
					foreach (tblMyExp tblMyExp in source)
					{
						// CreateDate and IsUserExp are not set here, so they keep their defaults.
						expressionDataList.Add(new ExpressionManager.ExpressionData()
						{
							ID = (int)tblMyExp.xID,
							ReviewForServerID = tblMyExp.xReviewForServerID.HasValue ? (int)tblMyExp.xReviewForServerID.Value : 0,
							ExpTypeID = tblMyExp.xExpTypeID.HasValue ? (int)tblMyExp.xExpTypeID.Value : 0,
							UserExpTypeName = tblMyExp.xUserExpTypeName,
							EN = tblMyExp.xEN,
							FA = tblMyExp.xFA,
							Rate = (float)tblMyExp.xRate
						});
					}
					return expressionDataList.ToArray();
				}
			}
			return null;
		}
	}
}
