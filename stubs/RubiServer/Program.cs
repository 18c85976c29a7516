// Stands in for the product's sign-in and sync server (the ClientSvc SOAP service), which can't be
// had. It answers SOAP 1.1 over HTTP for the six operations the client's ClientSvc proxy calls,
// reading and writing the proxy's own data classes with XmlSerializer and encrypting with Drabera's
// Utility, so the XML and the encryption match the client by construction. Accounts, sessions and
// uploads live in memory; Data.xml beside it holds what Sync hands out; Errors.log keeps reports.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using Drabera.Logic;
using Drabera.RubiServer;

namespace ServerStandIn
{
    [XmlRoot(Namespace = "http://service.example/"), XmlType(Namespace = "http://service.example/")]
    public class Data
    {
        public int SyncWait = 3600;
        public int MaxSubmitRecord = 5;
        public float? LatestVersion;
        public string PatchDownloadLink;
        [XmlArray(Namespace = "http://clientsvc.example/")]
        public ExpressionTypeData[] ExpTypes = { };
        public ExpressionClientData[] Exps = { };
        public ClientAdsData[] Ads = { };
    }

    public class ClientSvcStandIn
    {
        class Account
        {
            public int ID, StateID, Rate;
            public string Email, Password, Name, City = "";
            public bool Gender, VIP, AllowUpgrade = true, AllowReview = true, AllowRate = true;
            public string Permissions => $"{(VIP ? 1 : 0)}{(AllowUpgrade ? 1 : 0)}{(AllowReview ? 1 : 0)}{(AllowRate ? 1 : 0)}";
        }

        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/", SessionCookie = "StandInSession";
        readonly HttpListener listener = new HttpListener();
        readonly string path, dir;
        readonly Data data;
        readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        readonly List<Account> accounts = new List<Account>();
        public readonly List<ExpressionClientData> UploadedExps = new List<ExpressionClientData>();
        public readonly List<ExpressionRateData> UploadedRates = new List<ExpressionRateData>();
        readonly List<MessageClientData> messages = new List<MessageClientData>();
        HttpListenerContext context;
        string token;
        Thread answering;

        public static void Main(string[] args)
        {
            Uri setting = new Uri(new ClientSvc().Url);
            ClientSvcStandIn server = new ClientSvcStandIn(args.Length > 0 ? int.Parse(args[0]) : setting.Port, args.Length > 1 ? args[1] : setting.AbsolutePath);
            server.Start();
            Console.WriteLine($"RubiServer stand-in answers at {server.listener.Prefixes.First().TrimEnd('/')}{server.path}");
            Thread.Sleep(Timeout.Infinite);
        }

        public ClientSvcStandIn(int port, string path, string dir = null)
        {
            this.path = path;
            this.dir = dir ?? AppDomain.CurrentDomain.BaseDirectory;
            using (Stream file = File.OpenRead(Path.Combine(this.dir, "Data.xml")))
                data = (Data)new XmlSerializer(typeof(Data)).Deserialize(file);
            foreach (ClientAdsData ad in data.Ads)
                ad.LibFileSize = new FileInfo(Path.Combine(this.dir, ad.LibURL)).Length;
            listener.Prefixes.Add($"http://localhost:{port}/");
        }

        public void Start()
        {
            listener.Start();
            answering = new Thread(() => { while (Answer()) { } }) { IsBackground = true };
            answering.Start();
        }

        /// <summary>
        /// Closes the listener and waits for its thread to end, so that no thread of the stand-in
        /// still runs when the caller's AppDomain unloads.
        /// </summary>
        public void Stop()
        {
            listener.Close();
            answering.Join();
        }

        /// <summary>
        /// The stand-in answers unpaid (VIP 0); only a test's own call sets VIP.
        /// </summary>
        public void SetVip(string email, bool vip) => Find(email).VIP = vip;

        /// <summary>
        /// Answers one request; false once the listener is closed. Mono's HttpListener still
        /// reports IsListening after Close, so the failing GetContext is what ends the loop.
        /// </summary>
        bool Answer()
        {
            try { context = listener.GetContext(); } catch (Exception) { return false; }
            string local = context.Request.Url.AbsolutePath, relative = local.TrimStart('/');
            if (context.Request.HttpMethod == "POST" && local.Equals(path, StringComparison.OrdinalIgnoreCase))
                Soap();
            else if (data.Ads.Any(a => a.LibURL == relative) || data.PatchDownloadLink == relative)
                using (Stream file = File.OpenRead(Path.Combine(dir, relative)))
                    file.CopyTo(context.Response.OutputStream);
            else
                context.Response.StatusCode = 404;
            context.Response.Close();
            return true;
        }

        /// <summary>
        /// Reads the call the way the proxy writes it: the operation's parameters and return value,
        /// with their attributes, under the namespaces of its SoapDocumentMethod attribute.
        /// </summary>
        void Soap()
        {
            XmlSerializer output = null;
            object result;
            try
            {
                XmlReader reader = XmlReader.Create(context.Request.InputStream);
                reader.ReadToFollowing("Body", SoapNs);
                reader.Read();
                reader.MoveToContent();
                MethodInfo call = typeof(ClientSvc).GetMethod(reader.LocalName);
                SoapDocumentMethodAttribute soap = call?.GetCustomAttribute<SoapDocumentMethodAttribute>() ?? throw new NotSupportedException(reader.LocalName);
                XmlReflectionImporter importer = new XmlReflectionImporter(soap.RequestNamespace);
                XmlSerializer[] serializers = XmlSerializer.FromMappings(new XmlMapping[] {
                    importer.ImportMembersMapping(call.Name, soap.RequestNamespace, call.GetParameters().Select(p => Member(p.Name, p.ParameterType, p)).ToArray(), true),
                    importer.ImportMembersMapping(call.Name + "Response", soap.ResponseNamespace, new[] { Member(call.Name + "Result", call.ReturnType, call.ReturnParameter) }, true) });
                result = GetType().GetMethod(call.Name).Invoke(this, (object[])serializers[0].Deserialize(reader));
                output = serializers[1];
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                context.Response.StatusCode = 500;
                result = Utility.GetFirstException(e).Message;
            }
            context.Response.ContentType = "text/xml; charset=utf-8";
            using (XmlWriter writer = XmlWriter.Create(context.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNs);
                writer.WriteStartElement("soap", "Body", SoapNs);
                if (output != null)
                    output.Serialize(writer, new[] { result });
                else
                {
                    writer.WriteStartElement("soap", "Fault", SoapNs);
                    writer.WriteElementString("faultcode", "soap:Server");
                    writer.WriteElementString("faultstring", (string)result);
                }
                writer.WriteEndDocument();
            }
        }

        static XmlReflectionMember Member(string name, Type type, ICustomAttributeProvider attributes) =>
            new XmlReflectionMember { MemberName = name, MemberType = type, XmlAttributes = new XmlAttributes(attributes) };

        Account Find(string email) => accounts.FirstOrDefault(a => a.Email.Equals(email, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Decrypts the request's fields with the token its session got at Checkout; null when the
        /// session is unknown or the data does not decrypt.
        /// </summary>
        string[] Open(string userData, int fields)
        {
            Cookie session = context.Request.Cookies[SessionCookie];
            if (session == null || !sessions.TryGetValue(session.Value, out token)) return null;
            try
            {
                string[] list = Utility.DecryptData(token, userData).Split('\n');
                return list.Length >= fields ? list : null;
            }
            catch (Exception) { return null; }
        }

        public CheckoutResult Checkout()
        {
            string session = Guid.NewGuid().ToString("N");
            context.Response.AppendCookie(new Cookie(SessionCookie, session, "/"));
            sessions[session] = Guid.NewGuid().ToString("N");
            return new CheckoutResult { Status = ResultStatus.Succeed, Token = sessions[session], Config = Utility.EncryptData(sessions[session], $"{data.SyncWait}\n{data.MaxSubmitRecord}") };
        }

        // system code, version, email, password, gender, name
        public ResultStatus? Register(string userData)
        {
            string[] fields = Open(userData, 6);
            if (fields == null) return ResultStatus.IllegalUse;
            if (!Utility.IsValidEmailAddress(fields[2]) || fields[3] == "") return ResultStatus.RegisterFailed;
            if (Find(fields[2]) != null) return ResultStatus.EmailExist;
            accounts.Add(new Account { ID = accounts.Count + 1, Email = fields[2], Password = fields[3], Gender = bool.Parse(fields[4]), Name = fields[5] });
            return ResultStatus.Succeed;
        }

        // system code, version, email, password
        public LoginResult Login(string userData)
        {
            string[] fields = Open(userData, 4);
            if (fields == null) return new LoginResult { Status = ResultStatus.IllegalUse };
            Account account = Find(fields[2]);
            if (account == null || account.Password != fields[3]) return new LoginResult { Status = ResultStatus.LoginFailed };
            return new LoginResult { Status = ResultStatus.Succeed, AccountData = Utility.EncryptData(token, $"{account.ID}\n{(account.Gender ? 1 : 0)}\n{account.Name}\n{account.StateID}\n{account.City}\n{account.Rate}\n{account.Permissions}") };
        }

        // system code, version, email, password, gender, name, state id, city, new password
        public ResultStatus? SaveChanges(string userData)
        {
            string[] fields = Open(userData, 9);
            if (fields == null) return ResultStatus.IllegalUse;
            Account account = Find(fields[2]);
            if (account == null || account.Password != fields[3]) return ResultStatus.LoginFailed;
            account.Gender = bool.Parse(fields[4]);
            account.Name = fields[5];
            account.StateID = int.Parse(fields[6]);
            account.City = fields[7];
            if (fields[8] != "") account.Password = fields[8];
            return ResultStatus.Succeed;
        }

        /// <summary>
        /// UserData holds the system code and the server id (0 without an account). Each kept
        /// expression raises its author's rate by one. Expressions and their types go only to
        /// accounts with AllowUpgrade; a null date asks for everything.
        /// </summary>
        public SyncResult Sync(SyncRequestUserData request)
        {
            string[] fields = Open(request.UserData, 2);
            if (fields == null) return new SyncResult { Status = ResultStatus.IllegalUse };
            Account account = accounts.FirstOrDefault(x => x.ID.ToString() == fields[1]);
            DateTime now = DateTime.Now;
            foreach (ExpressionClientData exp in request.UserExpList ?? new ExpressionClientData[0])
            {
                exp.ID = UploadedExps.Count + 1;
                exp.CreateDate = exp.LastEditDate = now;
                exp.From = account?.ID ?? 0;
                exp.FromAccountName = account?.Name;
                UploadedExps.Add(exp);
                if (account != null) account.Rate++;
            }
            UploadedRates.AddRange(request.UserExpRateList ?? new ExpressionRateData[0]);
            foreach (MessageClientData msg in request.UserMsgList ?? new MessageClientData[0])
            {
                msg.CreateDate = now;
                msg.From = account?.ID ?? 0;
                msg.FromAccountName = account?.Name;
                messages.Add(msg);
            }
            bool upgrade = account?.AllowUpgrade == true;
            // A version is offered only to a client that runs an older one.
            bool offer = data.LatestVersion > request.Version;
            Uri root = new Uri(context.Request.Url, "/");
            SyncResponseData answer = new SyncResponseData
            {
                NewExpTypeList = upgrade ? data.ExpTypes.Where(t => t.LastEditDate > (request.LastExpTypeEditDate ?? DateTime.MinValue)).ToArray() : null,
                NewExpList = upgrade ? data.Exps.Where(e => e.LastEditDate > (request.LastExpEditDate ?? DateTime.MinValue)).ToArray() : null,
                NewAdsList = data.Ads.Where(d => d.LastEditDate > (request.LastAdsEditDate ?? DateTime.MinValue)).Select(d => new ClientAdsData
                {
                    ID = d.ID, LastEditDate = d.LastEditDate, ExpireAfter = d.ExpireAfter, ForAllAccess = d.ForAllAccess, Duration = d.Duration,
                    ViewToUserCount = d.ViewToUserCount, Super = d.Super, LibURL = new Uri(root, d.LibURL).ToString(), LibFileSize = d.LibFileSize, Link = d.Link
                }).ToArray(),
                NewMessageList = account == null ? null : messages.Where(m => m.To == account.ID).ToArray(),
                LatestVersion = offer ? data.LatestVersion : null,
                PatchDownloadLink = offer ? new Uri(root, data.PatchDownloadLink).ToString() : null,
                UserData = account == null ? null : Utility.EncryptData(token, $"{account.Rate}\n{account.Permissions}")
            };
            // A message is handed over once.
            messages.RemoveAll(m => answer.NewMessageList?.Contains(m) == true);
            return new SyncResult { Status = ResultStatus.Succeed, Data = answer };
        }

        // system code, version, name, email; the error text comes apart
        public ResultStatus? ReportError(string userData, string error)
        {
            string[] fields = Open(userData, 4);
            if (fields == null) return ResultStatus.IllegalUse;
            File.AppendAllText(Path.Combine(dir, "Errors.log"), $"{DateTime.Now:u} {fields[2]} <{fields[3]}>, version {fields[1]}, system {fields[0]}\n{error}\n\n");
            return ResultStatus.Succeed;
        }
    }
}
