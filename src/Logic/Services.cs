/*
 * Talks to a remote ClientSvc for account changes, registration, login, periodic data sync and
 * error reports, all through static methods and shared static state. Each Try method rejects the
 * call while another is running, marks itself busy, and hands its work to Runtime.CallAfter. That
 * work runs Checkout first and uses the returned Token both to encrypt a newline-joined request
 * payload and to decrypt server data. Results reach the caller only through the resultFunc
 * callback: a null reply maps to RequestRejected, a WebException to ConnectFailure, and any other
 * exception to ServerError. The busy flag is cleared on every path.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Drabera.RubiServer;

namespace Drabera.Logic
{
    public class Services
    {
        /// <summary>
        /// Sync outcome passed to the caller. Counts stay 0 and LatestVersion stays 0 when the
        /// server sends nothing for them.
        /// </summary>
        public class SyncChangesData
        {
            public int NewExpCount;
            public int NewMsgCount;
            public float LatestVersion;
            public string PatchDownloadLink;
            public bool HasNewAccountRate;
            public bool HasNewAccountPermissions;
        }

        private static bool serviceBusy;
        /// <summary>
        /// Set to true only by TrySync after a WebException, and cleared at the start of every Try
        /// method; while true, IsSyncTime waits RetrySyncWait instead of SyncWait.
        /// </summary>
        private static bool serverConnectFail;
        /// <summary>
        /// Every Try method checks this gate before starting, so only one server operation runs at
        /// a time.
        /// </summary>
        public static bool Busy => serviceBusy || accountBusy;

        public static bool IsSyncTime
        {
            // If the last try was at time T and SyncWait is 300, this turns true once the current
            // time passes T plus 300 seconds.
            get => DateTime.Now > Config.LastTrySyncTime.AddSeconds(serverConnectFail ? Config.RetrySyncWait : Config.SyncWait);
            set
            {
                // Assigning false stamps the current time as the last try; assigning true does
                // nothing.
                if (!value) Config.LastTrySyncTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Uses only EmergencySyncWait and ignores serverConnectFail.
        /// </summary>
        public static bool IsEmergencySyncTime => DateTime.Now > Config.LastTrySyncTime.AddSeconds(Config.EmergencySyncWait);

        #region Account
        private static bool accountBusy;
        /// <summary>
        /// One container serves every ClientSvc instance, so cookies from Checkout are sent with
        /// the following call and with later operations.
        /// </summary>
        private static CookieContainer cookieContainer = new CookieContainer();

        public static void TrySaveChanges(string email, string password, bool gender, string name, int stateID, string city, string newPass, Action<ResultStatus> resultFunc)
        {
            // A rejected call never sets accountBusy, so an operation already running is left
            // undisturbed.
            if (Busy) { resultFunc.Invoke(ResultStatus.RequestRejected); return; }
            accountBusy = true;
            serverConnectFail = false;
            Config.AllowConnectToInternet = true;

            Runtime.CallAfter(500, () =>
            {
                try
                {
                    using (ClientSvc svc = new ClientSvc())
                    {
                        svc.Timeout = 60000;
                        svc.CookieContainer = cookieContainer;

                        CheckoutResult checkout = svc.Checkout();
                        // Each early return clears accountBusy itself, because return skips the
                        // reset after the catch blocks.
                        if (checkout == null) { resultFunc.Invoke(ResultStatus.RequestRejected); accountBusy = false; return; }

                        if (checkout.Status != ResultStatus.Succeed) { resultFunc.Invoke(checkout.Status); accountBusy = false; return; }

                        // The server reads these fields by position, so their order and the
                        // newline separators must stay in step with it.
                        string token = Utility.EncryptData(checkout.Token,
                            $"{SystemInfo.UniqeSysCode}\n{Config.Version.ToString(CultureInfo.InvariantCulture)}\n{email}\n{password}\n{gender}\n{name}\n{stateID}\n{city}\n{newPass}");

                        ResultStatus? result = svc.SaveChanges(token);
                        if (!result.HasValue) { resultFunc.Invoke(ResultStatus.RequestRejected); accountBusy = false; return; }
                        if (result != ResultStatus.Succeed) { resultFunc.Invoke(result.Value); accountBusy = false; return; }

                        Config.Account.Gender = gender;
                        Config.Account.Name = name;
                        Config.Account.StateID = stateID;
                        Config.Account.City = city;
                        // An empty newPass keeps the stored password, but the other account fields
                        // are overwritten with what was sent.
                        if (!String.IsNullOrEmpty(newPass))
                            Config.Account.Password = newPass;
                        Config.Account.Save();
                        Config.Account = Config.Account; //ChangeAccount

                        resultFunc.Invoke(ResultStatus.Succeed);
                    }
                }
                catch (WebException)
                {
                    resultFunc.Invoke(ResultStatus.ConnectFailure);
                }
                catch
                {
                    resultFunc.Invoke(ResultStatus.ServerError);
                }
                // Reached after success and after either catch, so an exception never leaves the
                // service marked busy.
                accountBusy = false;
            }, isAsync: true);
        }

        public static void TryRegister(string email, string password, bool gender, string name, Action<ResultStatus> resultFunc)
        {
            if (Busy) { resultFunc.Invoke(ResultStatus.RequestRejected); return; }
            accountBusy = true;
            serverConnectFail = false;
            Config.AllowConnectToInternet = true;

            Runtime.CallAfter(500, () =>
            {
                try
                {
                    using (ClientSvc svc = new ClientSvc())
                    {
                        svc.Timeout = 60000;
                        svc.CookieContainer = cookieContainer;

                        // Register, SaveChanges and ReportError share this pattern: a null reply
                        // means RequestRejected, and any non-Succeed status is passed to the
                        // callback unchanged.
                        CheckoutResult checkout = svc.Checkout();
                        if (checkout == null) { resultFunc.Invoke(ResultStatus.RequestRejected); accountBusy = false; return; }

                        if (checkout.Status != ResultStatus.Succeed) { resultFunc.Invoke(checkout.Status); accountBusy = false; return; }

                        string token = Utility.EncryptData(checkout.Token,
                            $"{SystemInfo.UniqeSysCode}\n{Config.Version.ToString(CultureInfo.InvariantCulture)}\n{email}\n{password}\n{gender}\n{name}");

                        ResultStatus? result = svc.Register(token);
                        if (!result.HasValue) { resultFunc.Invoke(ResultStatus.RequestRejected); accountBusy = false; return; }
                        if (result != ResultStatus.Succeed) { resultFunc.Invoke(result.Value); accountBusy = false; return; }

                        resultFunc.Invoke(ResultStatus.Succeed);
                    }
                }
                catch (WebException)
                {
                    resultFunc.Invoke(ResultStatus.ConnectFailure);
                }
                catch
                {
                    resultFunc.Invoke(ResultStatus.ServerError);
                }
                accountBusy = false;
            }, isAsync: true);
        }

        public static void TryLogin(string email, string password, Action<ResultStatus> resultFunc)
        {
            if (Busy) { resultFunc.Invoke(ResultStatus.RequestRejected); return; }
            accountBusy = true;
            serverConnectFail = false;
            Config.AllowConnectToInternet = true;

            Runtime.CallAfter(500, () =>
            {
                try
                {
                    using (ClientSvc svc = new ClientSvc())
                    {
                        svc.Timeout = 60000;
                        svc.CookieContainer = cookieContainer;

                        CheckoutResult checkout = svc.Checkout();
                        if (checkout == null) { resultFunc.Invoke(ResultStatus.RequestRejected); accountBusy = false; return; }

                        if (checkout.Status != ResultStatus.Succeed) { resultFunc.Invoke(checkout.Status); accountBusy = false; return; }

                        string token = Utility.EncryptData(checkout.Token,
                            $"{SystemInfo.UniqeSysCode}\n{Config.Version.ToString(CultureInfo.InvariantCulture)}\n{email}\n{password}");

                        LoginResult result = svc.Login(token);
                        if (result == null) { resultFunc.Invoke(ResultStatus.RequestRejected); accountBusy = false; return; }

                        if (result.Status != ResultStatus.Succeed) { resultFunc.Invoke(result.Status); accountBusy = false; return; }

                        // The account data is decrypted with the same checkout token that
                        // encrypted the login request.
                        string serverAccountData = Utility.DecryptData(checkout.Token, result.AccountData);
                        Account temp = Account.Create(email, password, serverAccountData);
                        // When the decrypted data cannot build an Account, the current
                        // Config.Account is kept and ServerError is reported.
                        if (temp == null) { resultFunc.Invoke(ResultStatus.ServerError); accountBusy = false; return; }

                        Config.Account = temp;
                        resultFunc.Invoke(ResultStatus.Succeed);
                    }
                }
                catch (WebException)
                {
                    resultFunc.Invoke(ResultStatus.ConnectFailure);
                }
                catch
                {
                    resultFunc.Invoke(ResultStatus.ServerError);
                }
                accountBusy = false;
            }, isAsync: true);
        }
        #endregion

        #region Service
        /// <summary>
        /// force skips only the timing check; a busy service still rejects the call.
        /// </summary>
        public static void TrySync(Action<ResultStatus, SyncChangesData> resultFunc, bool force)
        {
            if (!force && !IsSyncTime) { resultFunc.Invoke(ResultStatus.RequestRejected, null); return; }
            if (Busy) { resultFunc.Invoke(ResultStatus.RequestRejected, null); return; }
            // The attempt time is stamped before any request, so a failed sync also waits a full
            // interval, and a WebException makes that interval RetrySyncWait.
            IsSyncTime = false;

            // Sync uses the same busy flag as the account methods, so it blocks them while it runs
            // and they block it.
            accountBusy = true;
            serverConnectFail = false;
            Config.AllowConnectToInternet = true;

            Runtime.CallAfter(500, () =>
            {
                try
                {
                    using (ClientSvc svc = new ClientSvc())
                    {
                        svc.Timeout = 60000;
                        svc.CookieContainer = cookieContainer;

                        CheckoutResult checkout = svc.Checkout();
                        if (checkout == null) { resultFunc.Invoke(ResultStatus.RequestRejected, null); accountBusy = false; return; }

                        if (checkout.Status != ResultStatus.Succeed) { resultFunc.Invoke(checkout.Status, null); accountBusy = false; return; }

                        string serverConfigData = Utility.DecryptData(checkout.Token, checkout.Config);
                        string[] serverConfigDataList = serverConfigData.Split(new char[] { '\n' });
                        // Checkout.Config must hold at least two lines; a line that is not an
                        // integer makes Int32.Parse throw, which ends in ServerError.
                        if (serverConfigDataList.Length < 2) { resultFunc.Invoke(ResultStatus.ServerError, null); accountBusy = false; return; }
                        // These values are stored before the Sync request, so they stay changed
                        // even if a later step fails.
                        Config.SyncWait = Int32.Parse(serverConfigDataList[0]);
                        Config.MaxSubmitRecord = Int32.Parse(serverConfigDataList[1]);

                        SyncRequestUserData requestUserData = new SyncRequestUserData();
                        requestUserData.Version = Config.Version;
                        requestUserData.LastAdsEditDate = AdsManager.GetLastEditDate();
                        // Without AllowUpgrade both edit dates are sent as null.
                        requestUserData.LastExpEditDate = Config.Account.AllowUpgrade ? ExpressionManager.GetLastExpEditDate() : null;
                        requestUserData.LastExpTypeEditDate = Config.Account.AllowUpgrade ? ExpressionManager.GetLastExpTypeEditDate() : null;
                        requestUserData.UserData = Utility.EncryptData(checkout.Token, $"{SystemInfo.UniqeSysCode}\n{Config.Account.ServerID}");

                        // Rates are collected only with AllowRate, user expressions always, and
                        // messages only for a non-empty account; each list is capped at
                        // Config.MaxSubmitRecord.
                        ExpressionManager.ExpressionData[] userRateList = Config.Account.AllowRate ? ExpressionManager.GetUserRateUnSubmitedExp(Config.MaxSubmitRecord) : null;
                        if ((userRateList != null) && (userRateList.Length > 0))
                        {
                            System.Collections.Generic.List<ExpressionRateData> serverRateData = new System.Collections.Generic.List<ExpressionRateData>();
                            foreach (ExpressionManager.ExpressionData expData in userRateList)
                                serverRateData.Add(new ExpressionRateData
                                {
                                    ID = expData.ServerID,
                                    Rate = expData.Rate
                                });

                            requestUserData.UserExpRateList = serverRateData.ToArray();
                        }

                        ExpressionManager.ExpressionData[] unSubmitedUserExpList = ExpressionManager.GetUnSubmitedUserExp(Config.MaxSubmitRecord);
                        if ((unSubmitedUserExpList != null) && (unSubmitedUserExpList.Length > 0))
                        {
                            System.Collections.Generic.List<ExpressionClientData> serverData = new System.Collections.Generic.List<ExpressionClientData>();
                            foreach (ExpressionManager.ExpressionData expData in unSubmitedUserExpList)
                                serverData.Add(new ExpressionClientData
                                {
                                    ReviewForExpID = expData.ReviewForServerID,
                                    ExpTypeID = expData.ExpTypeID,
                                    UserExpTypeName = expData.UserExpTypeName,
                                    EN = expData.EN,
                                    FA = expData.FA,
                                    Rate = expData.Rate,
                                });

                            requestUserData.UserExpList = serverData.ToArray();
                        }

                        MessageManager.MessageData[] unSubmitedUserMsgList = Config.Account.IsEmpty ? null : MessageManager.GetUnSubmitedMessage(Config.MaxSubmitRecord);
                        if ((unSubmitedUserMsgList != null) && (unSubmitedUserMsgList.Length > 0))
                        {
                            System.Collections.Generic.List<MessageClientData> serverMsgData = new System.Collections.Generic.List<MessageClientData>();
                            foreach (MessageManager.MessageData msgData in unSubmitedUserMsgList)
                                serverMsgData.Add(new MessageClientData
                                {
                                    To = msgData.To,
                                    Type = msgData.Type,
                                    Subject = msgData.Subject,
                                    Body = msgData.Body
                                });

                            requestUserData.UserMsgList = serverMsgData.ToArray();
                        }

                        SyncResult result = svc.Sync(requestUserData);
                        if (result == null) { resultFunc.Invoke(ResultStatus.RequestRejected, null); accountBusy = false; return; }

                        if (result.Status != ResultStatus.Succeed) { resultFunc.Invoke(result.Status, null); accountBusy = false; return; }

                        // Items are marked as submitted only after the server reports Succeed, so
                        // after a failed sync the same items are sent again on the next try. If
                        // applying the server data below throws, they stay marked while the
                        // callback receives ServerError.
                        if ((userRateList != null) && (userRateList.Length > 0)) ExpressionManager.SetExpListHasUserRateSubmited(userRateList);
                        if ((unSubmitedUserExpList != null) && (unSubmitedUserExpList.Length > 0)) ExpressionManager.SetUserExpListHasSubmited(unSubmitedUserExpList);
                        if ((unSubmitedUserMsgList != null) && (unSubmitedUserMsgList.Length > 0)) MessageManager.SetOutboxMessageListHasSubmited(unSubmitedUserMsgList);

                        SyncChangesData changeResult = new SyncChangesData();

                        // Each list is applied only when the server sent it; a null list leaves
                        // local data and the matching count unchanged.
                        if (result.Data.NewAdsList != null) AdsManager.AddNewAdsList(result.Data.NewAdsList);
                        if (result.Data.NewExpTypeList != null) ExpressionManager.AddNewExpTypeList(result.Data.NewExpTypeList);
                        // NewExpCount is whatever AddNewExpList returns, while NewMsgCount below
                        // is the length of the list received.
                        if (result.Data.NewExpList != null) changeResult.NewExpCount = ExpressionManager.AddNewExpList(result.Data.NewExpList);
                        if (result.Data.NewMessageList != null)
                        {
                            MessageManager.AddNewMsgList(result.Data.NewMessageList);
                            changeResult.NewMsgCount = result.Data.NewMessageList.Length;
                        }
                        // PatchDownloadLink is copied only together with a version value.
                        if (result.Data.LatestVersion.HasValue)
                        {
                            changeResult.LatestVersion = result.Data.LatestVersion.Value;
                            changeResult.PatchDownloadLink = result.Data.PatchDownloadLink;
                        }
                        if (!String.IsNullOrEmpty(result.Data.UserData))
                        {
                            string serverUserData = Utility.DecryptData(checkout.Token, result.Data.UserData);
                            string[] serverUserDataList = serverUserData.Split(new char[] { '\n' });
                            // User data with fewer than two lines is ignored without any error.
                            if (serverUserDataList.Length >= 2)
                            {
                                // The server writes the rate with a dot, whatever the client's locale.
                                float userRate = Single.Parse(serverUserDataList[0], CultureInfo.InvariantCulture);
                                string userPermissions = serverUserDataList[1];

                                // The float is compared for exact equality, so any difference in
                                // the parsed value counts as a new rate.
                                if (Config.Account.Rate != userRate)
                                {
                                    Config.Account.Rate = userRate;
                                    changeResult.HasNewAccountRate = true;
                                }

                                if (Config.Account.GetPermissions() != userPermissions)
                                {
                                    Config.Account.SetPermissions(userPermissions);
                                    changeResult.HasNewAccountPermissions = true;
                                }

                                // The account is saved and reassigned once, even when both the
                                // rate and the permissions changed.
                                if (changeResult.HasNewAccountRate || changeResult.HasNewAccountPermissions)
                                {
                                    Config.Account.Save();
                                    Config.Account = Config.Account; //ChangeAccount
                                }
                            }
                        }

                        resultFunc.Invoke(ResultStatus.Succeed, changeResult);
                    }
                }
                catch (WebException)
                {
                    resultFunc.Invoke(ResultStatus.ConnectFailure, null);
                    // The flag is set after the callback has run, so code in the callback still
                    // sees the earlier value.
                    serverConnectFail = true;
                }
                catch
                {
                    resultFunc.Invoke(ResultStatus.ServerError, null);
                }
                accountBusy = false;
            }, isAsync: true);
        }
        #endregion

        #region Support
        public static void TryReportError(string name, string email, string error, Action<ResultStatus> resultFunc)
        {
            // Unlike the other Try methods, a busy service returns here without invoking
            // resultFunc at all.
            if (Busy) { return; }
            accountBusy = true;
            serverConnectFail = false;
            Config.AllowConnectToInternet = true;

            Runtime.CallAfter(500, () =>
            {
                try
                {
                    using (ClientSvc svc = new ClientSvc())
                    {
                        svc.Timeout = 60000;
                        svc.CookieContainer = cookieContainer;

                        CheckoutResult checkout = svc.Checkout();
                        if (checkout == null) { resultFunc.Invoke(ResultStatus.RequestRejected); accountBusy = false; return; }

                        if (checkout.Status != ResultStatus.Succeed) { resultFunc.Invoke(checkout.Status); accountBusy = false; return; }

                        string token = Utility.EncryptData(checkout.Token, $"{SystemInfo.UniqeSysCode}\n{Config.Version.ToString(CultureInfo.InvariantCulture)}\n{name}\n{email}");

                        // The error text is sent as its own argument, beside the encrypted token
                        // rather than inside it.
                        ResultStatus? result = svc.ReportError(token, error);
                        if (!result.HasValue) { resultFunc.Invoke(ResultStatus.RequestRejected); accountBusy = false; return; }
                        if (result != ResultStatus.Succeed) { resultFunc.Invoke(result.Value); accountBusy = false; return; }

                        resultFunc.Invoke(ResultStatus.Succeed);
                    }
                }
                catch (WebException)
                {
                    resultFunc.Invoke(ResultStatus.ConnectFailure);
                }
                catch
                {
                    resultFunc.Invoke(ResultStatus.ServerError);
                }
                accountBusy = false;
            }, isAsync: true);
        }
        #endregion
    }
}
