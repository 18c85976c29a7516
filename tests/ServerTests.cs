/*
 * Runs the generated ClientSvc SOAP client over HTTP against ClientSvcStandIn on a free loopback
 * port, through checkout, register, login and two syncs. Each request payload is a
 * newline-separated string encrypted with the token from the latest Checkout, and encrypted
 * replies are read back with that same token. The shared CookieContainer sends back any cookies
 * the server sets between calls. The server is stopped in finally whatever the assertions do.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Drabera.Logic;
using Drabera.RubiServer;
using ServerStandIn;
using Xunit;

namespace Drabera.Tests
{
    public class ServerTests
    {
        [Fact]
        public void ClientSvcSignsInAndSyncsWithTheStandIn()
        {
            // Port 0 lets the OS pick a free port; the probe stops at once so the server can bind
            // it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            ClientSvcStandIn server = new ClientSvcStandIn(port, "/Services/ClientSvc.asmx");
            server.Start();
            try
            {
                using (ClientSvc svc = new ClientSvc { Url = $"http://localhost:{port}/Services/ClientSvc.asmx", CookieContainer = new CookieContainer() })
                {
                    CheckoutResult checkout = svc.Checkout();
                    Assert.Equal(ResultStatus.Succeed, checkout.Status);
                    // Checkout's Config is encrypted with the token returned beside it.
                    Assert.Equal("3600\n5", Utility.DecryptData(checkout.Token, checkout.Config));
                    string register = Utility.EncryptData(checkout.Token, "sys\n3.2\nali@example.com\nsecret\nTrue\nAli");
                    Assert.Equal(ResultStatus.Succeed, svc.Register(register));
                    // Sending the same registration again reports EmailExist instead of a second
                    // account.
                    Assert.Equal(ResultStatus.EmailExist, svc.Register(register));

                    // A fresh Checkout supplies the token for login and for every later payload
                    // here.
                    checkout = svc.Checkout();
                    LoginResult login = svc.Login(Utility.EncryptData(checkout.Token, "sys\n3.2\nali@example.com\nsecret"));
                    Assert.Equal(ResultStatus.Succeed, login.Status);
                    // AccountData decrypts to seven fields; the first is sent back after "sys" in
                    // each Sync payload.
                    string[] account = Utility.DecryptData(checkout.Token, login.AccountData).Split('\n');
                    Assert.Equal(new[] { "1", "1", "Ali", "0", "", "0", "0111" }, account);

                    SyncResult sync = svc.Sync(new SyncRequestUserData
                    {
                        UserData = Utility.EncryptData(checkout.Token, "sys\n" + account[0]),
                        UserExpList = new[] { new ExpressionClientData { EN = "Good luck!", FA = "موفق باشی!" } }
                    });
                    Assert.Equal(ResultStatus.Succeed, sync.Status);
                    Assert.Equal(3, sync.Data.NewExpList.Length);
                    // The expression sent in UserExpList is recorded by the server in
                    // UploadedExps.
                    Assert.Equal("Good luck!", server.UploadedExps[0].EN);
                    Assert.Equal("1\n0111", Utility.DecryptData(checkout.Token, sync.Data.UserData));
                    ClientAdsData ad = sync.Data.NewAdsList[0];
                    // The ad's LibURL serves exactly LibFileSize bytes.
                    Assert.Equal(ad.LibFileSize, new WebClient().DownloadData(ad.LibURL).Length);
                    // The client sent no version, so it is offered the latest and can fetch the patch;
                    // a client at the latest version is offered nothing.
                    Assert.Equal(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Patch", "Drabera-1.1.msi")).Length,
                        new WebClient().DownloadData(sync.Data.PatchDownloadLink).Length);
                    // Passing back the offered LatestVersion as the client's Version should yield
                    // neither a newer version nor a patch link.
                    SyncResult latest = svc.Sync(new SyncRequestUserData { UserData = Utility.EncryptData(checkout.Token, "sys\n" + account[0]), Version = sync.Data.LatestVersion.Value });
                    Assert.Null(latest.Data.LatestVersion);
                    Assert.Null(latest.Data.PatchDownloadLink);
                }
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
