using System;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Threading;
using Drabera.Data;
using Drabera.Logic;
using Drabera.RubiServer;
using Xunit;

namespace Drabera.Tests
{
    static class ProviderTable
    {
        /// <summary>
        /// Under Mono a SOAP client (ServerTests) swaps the configuration system for System.Web's,
        /// which hides this config's system.data; the provider table is read only once, so it is
        /// read when the test assembly starts.
        /// </summary>
        [ModuleInitializer]
        internal static void Read() => DbProviderFactories.GetFactoryClasses();
    }

    public class DatabaseTests
    {
        /// <summary>
        /// The native SQLite placed beside the tests exists for Linux x64 only; elsewhere the test
        /// is skipped and says why.
        /// </summary>
        public class NativeSQLiteFactAttribute : FactAttribute
        {
            public NativeSQLiteFactAttribute()
            {
                if (!RuntimeInformation.IsOSPlatform(OSPlatform.Linux) || RuntimeInformation.OSArchitecture != Architecture.X64)
                    Skip = "The SQLite.Interop.dll beside the tests is built for Linux x64 only.";
            }
        }

        static DatabaseTests()
        {
            // Mono's System.Data.Entity lacks the EF schema resources (System.Data.Resources.*.xsd
            // and the like); EntityFramework.dll carries the same ones.
            var ef = typeof(System.Data.Entity.DbContext).Assembly;
            AppDomain.CurrentDomain.ResourceResolve += (s, e) => ef.GetManifestResourceInfo(e.Name) != null ? ef : null;
            // EF4 reads every type of Drabera.exe, and Mono has no WPF: its windows, controls and
            // converters get empty stand-ins for the PresentationFramework types they build on.
            // Config's settings hold PresentationCore's Color and Stretch, which get the same.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => e.Name.StartsWith("PresentationFramework,") ? Wpf : e.Name.StartsWith("PresentationCore,") ? Core : null;
        }

        static readonly Assembly Wpf = MakeWpf(), Core = MakeCore();

        static Assembly MakeWpf()
        {
            var asm = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationFramework"), AssemblyBuilderAccess.Run);
            var module = asm.DefineDynamicModule("PresentationFramework");
            foreach (var name in new[] { "System.Windows.Application", "System.Windows.Window", "System.Windows.FrameworkElement", "System.Windows.Controls.UserControl" })
                module.DefineType(name, TypeAttributes.Public).CreateType();
            foreach (var name in new[] { "System.Windows.Data.IValueConverter", "System.Windows.Markup.IStyleConnector" })
                module.DefineType(name, TypeAttributes.Public | TypeAttributes.Interface | TypeAttributes.Abstract).CreateType();
            return asm;
        }

        static Assembly MakeCore()
        {
            var asm = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationCore"), AssemblyBuilderAccess.Run);
            var module = asm.DefineDynamicModule("PresentationCore");
            var color = module.DefineType("System.Windows.Media.Color", TypeAttributes.Public | TypeAttributes.Sealed, typeof(ValueType));
            var colors = module.DefineType("System.Windows.Media.Colors", TypeAttributes.Public);
            foreach (var name in new[] { "get_White", "get_Black" })
            {
                var il = colors.DefineMethod(name, MethodAttributes.Public | MethodAttributes.Static, color, Type.EmptyTypes).GetILGenerator();
                il.DeclareLocal(color);
                il.Emit(OpCodes.Ldloc_0);
                il.Emit(OpCodes.Ret);
            }
            color.CreateType();
            colors.CreateType();
            module.DefineEnum("System.Windows.Media.Stretch", TypeAttributes.Public, typeof(int)).CreateType();
            return asm;
        }

        [NativeSQLiteFact]
        public void ConnectCreatesTheSeededDatabaseAndHandsOutExpressions()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rubi");
            // Made by Connect from the embedded script, with the key (see System.Data.SQLite.dll.config).
            Config.DBFile = file;
            // Only one active expression: GetNext's random skip must still find it.
            using (var db = RubiDB.Connect())
                db.ExecuteStoreCommand("update tblExp set xActive = 0 where xID <> 1");
            for (int i = 0; i < 12; i++)
                Assert.Equal(1, ExpressionManager.GetNext()?.ID);
            // Expressions carry the server's type ids, and types are listed and named by them.
            ExpressionManager.AddNewExpTypeList(new[] { new ExpressionTypeData { ID = 15, Name = "Ads", LastEditDate = DateTime.Now } });
            Assert.Equal("Ads", ExpressionManager.GetExpressionTypeName(15));
            Assert.Contains(ExpressionManager.GetExpressionTypeList(), t => t.ID == 15 && t.Name == "Ads");
            // The version is read the same under a culture with a decimal comma.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try { Assert.Equal(1.0f, Config.Version); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            File.Delete(file);
        }

        [NativeSQLiteFact]
        public void EmbeddedSchemaAndModelStoreAndReadRows()
        {
            var asm = typeof(RubiDB).Assembly;
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rubi");
            // Made and opened with a key, as Connect does (see System.Data.SQLite.dll.config).
            using (var con = new SQLiteConnection("data source=" + file + ";password=key"))
            using (var cmd = new SQLiteCommand(new StreamReader(asm.GetManifestResourceStream("Drabera.Data.RubiDB.sql")).ReadToEnd(), con))
            {
                con.Open();
                cmd.ExecuteNonQuery();
            }
            var cs = string.Format(new ResourceManager("Drabera.Properties.Resources", asm).GetString("ConnectionString"), file, "key");
            var date = new DateTime(2024, 3, 20, 10, 30, 15);
            using (var db = new RubiDB(cs))
            {
                db.tblConfigs.AddObject(new tblConfig { xKey = "Key", xValue = "machine" });
                db.tblAccounts.AddObject(new tblAccount { xEmail = "a@b.c", xStateID = 8, xRate = 2.5, xAllowRate = true });
                db.tblExps.AddObject(new tblExp { xServerID = 500, xCreateDate = date, xLastEditDate = date, xExpTypeID = 3, xEN = "Hi", xFA = "سلام", xRate = 4, xActive = true });
                db.tblExpTypes.AddObject(new tblExpType { xServerID = 9, xLastEditDate = date, xName = "Verb" });
                db.tblCalendarEvents.AddObject(new tblCalendarEvent { xIsHoliday = true, xMonth = 1, xDay = 1, xContent = "Nowruz" });
                db.tblAds.AddObject(new tblAd { xServerID = 7, xExpireDate = date, xLibFile = new byte[] { 1, 2, 3 }, xLibFileSize = 3 });
                db.SaveChanges();
            }
            using (var db = new RubiDB(cs))
            {
                Assert.Equal("machine", db.tblConfigs.Single(c => c.xKey == "Key").xValue);
                Assert.Equal(2.5, db.tblAccounts.Single(a => a.xEmail == "a@b.c").xRate);
                Assert.Equal("Verb", db.tblExpTypes.Single(t => t.xServerID == 9).xName);
                Assert.Equal("Nowruz", db.tblCalendarEvents.Single(c => c.xIsHoliday && c.xYear == null).xContent);
                Assert.Equal(new byte[] { 1, 2, 3 }, db.tblAds.Single(a => a.xServerID == 7).xLibFile);
                // The seeds a new install needs: the states, type 3, and enough active expressions from id 1 on.
                Assert.Equal(31, db.tblStates.Count());
                Assert.NotNull(db.tblExpTypes.SingleOrDefault(t => t.xID == 3));
                Assert.True(db.tblExps.Any(e => e.xID == 1 && e.xActive) && db.tblExps.Count(e => e.xActive) >= 12);
                // Seeded expressions stand for rows from the server: none waits to upload a rating.
                Assert.Equal(new long?[] { 500 }, db.tblExps.Where(e => !e.xUserRateSubmited).Select(e => e.xServerID).ToArray());
                Assert.True(db.tblCalendarEvents.Any(c => c.xIsHoliday && c.xYear == 1405 && c.xMonth == 1 && c.xDay == 1));
                // As in ExpressionManager.Find and BackupManager: select * into the entity, dates compared by datetime().
                var exp = db.ExecuteStoreQuery<tblExp>("select * from tblExp where datetime(xLastEditDate)>={0}", "2020-01-01 00:00:00").Single();
                Assert.Equal("سلام", exp.xFA);
                Assert.Equal(date, exp.xCreateDate);
                Assert.True(exp.xActive);
            }
            File.Delete(file);
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}
