/*
 * Opens the application's SQLite database through an Entity Framework ObjectContext, and exposes
 * one lazily created ObjectSet and one AddTo method per table. Connect is the entry point. It
 * builds the database file from an embedded SQL script when the file is absent, then opens a
 * context with the configured file and key. Before handing the context back, it checks the stored
 * "Key" config row. A static constructor runs once before the class is first used and appends an
 * extra row to a grammar table loaded from the application configuration.
 */
using System.Data.Objects;
using System.Linq;
using Drabera.Logic;
using System.Data;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
namespace Drabera.Data
{
    public partial class RubiDB : ObjectContext
    {
        /// <summary>
        /// Adds one row to the first table of the DataSet returned by the ASR/ElementGrammars
        /// config section. The row holds a fixed word, the tags [FORWARD][LOOK], confidence 0.80
        /// and an empty action. Any failure, including a missing section that leaves xElements
        /// null, is swallowed by the empty catch. Without the catch, an exception here would
        /// surface as a TypeInitializationException on every later use of RubiDB.
        /// </summary>
        static RubiDB()
        {
            try
            {
                DataSet xElements = ConfigurationManager.GetSection("ASR/ElementGrammars") as DataSet;
                DataRow xNewRow = xElements.Tables[0].NewRow();
                xNewRow["Word"] = "کجایی";
                xNewRow["Comments"] = "[FORWARD][LOOK]";
                xNewRow["Confidence"] = "0.80";
                xNewRow["Action"] = "";
                xElements.Tables[0].Rows.Add(xNewRow);
            }
            catch { }
        }
        /// <summary>
        /// Reads the config row keyed "Key". When that row exists, its value must equal
        /// SystemInfo.UniqeSysCode, or IllegalDBException is thrown. A database with no such row
        /// passes unchecked.
        /// </summary>
        static void DBChecker(RubiDB xFileContext)
        {

            tblConfig xCheckItem = xFileContext.tblConfigs.Where(n => n.xKey == "Key").FirstOrDefault();
            if (xCheckItem != null)
                if (xCheckItem.xValue != SystemInfo.UniqeSysCode)
                {
                    throw new IllegalDBException();
                }

        }
        public static RubiDB Connect()
        {
            // A missing database file is created, with the same key, from the schema script
            // embedded in the exe, which also seeds the states, types, first expressions and
            // holidays.
            if (!File.Exists(Config.DBFile))
                using (var xCon = new SQLiteConnection(string.Format("data source={0};password={1}", Config.DBFile, Config.DBK)))
                using (var xCmd = new SQLiteCommand(new StreamReader(typeof(RubiDB).Assembly.GetManifestResourceStream("Drabera.Data.RubiDB.sql")).ReadToEnd(), xCon))
                {
                    // The connection must be open before the whole script runs as a single
                    // command. Both objects are disposed by the using blocks once the script has
                    // run.
                    xCon.Open();
                    xCmd.ExecuteNonQuery();
                }
            // The format arguments are the same file path and key used to create the file above,
            // so a freshly built database is opened with the key it was made with.
            RubiDB xConnection = new RubiDB(string.Format(Drabera.Properties.Resources.ConnectionString, Config.DBFile, Config.DBK));
            // The check runs before the context is returned, so a caller gets IllegalDBException
            // rather than a context whose Key row does not match.
            DBChecker(xConnection);
            return xConnection;
            
        }
        /// <summary>
        /// Backing fields for the set properties below. Each stays null until its property is first
        /// read, and then holds the same ObjectSet for the rest of this context's life.
        /// </summary>
        private ObjectSet<tblAccount> _tblAccounts;
        private ObjectSet<tblAd> _tblAds;
        private ObjectSet<tblCalendarEvent> _tblCalendarEvents;
        private ObjectSet<tblConfig> _tblConfigs;
        private ObjectSet<tblExp> _tblExps;
        private ObjectSet<tblExpFont> _tblExpFonts;
        private ObjectSet<tblExpType> _tblExpTypes;
        private ObjectSet<tblInbox> _tblInboxes;
        private ObjectSet<tblMyExp> _tblMyExps;
        private ObjectSet<tblOutbox> _tblOutboxes;
        private ObjectSet<tblState> _tblStates;

        /// <summary>
        /// Each set property creates its ObjectSet on first access from the entity set name string,
        /// which must match the name in the model. Later reads return the cached instance. The same
        /// pattern repeats for every table below.
        /// </summary>
        public ObjectSet<tblAccount> tblAccounts
        {
            get
            {
                if ((_tblAccounts == null))
                {
                    _tblAccounts = base.CreateObjectSet<tblAccount>("tblAccounts");
                }
                return _tblAccounts;
            }
        }

        public ObjectSet<tblAd> tblAds
        {
            get
            {
                if ((_tblAds == null))
                {
                    _tblAds = base.CreateObjectSet<tblAd>("tblAds");
                }
                return _tblAds;
            }
        }

        public ObjectSet<tblCalendarEvent> tblCalendarEvents
        {
            get
            {
                if ((_tblCalendarEvents == null))
                {
                    _tblCalendarEvents = base.CreateObjectSet<tblCalendarEvent>("tblCalendarEvents");
                }
                return _tblCalendarEvents;
            }
        }

        public ObjectSet<tblConfig> tblConfigs
        {
            get
            {
                if ((_tblConfigs == null))
                {
                    _tblConfigs = base.CreateObjectSet<tblConfig>("tblConfigs");
                }
                return _tblConfigs;
            }
        }

        public ObjectSet<tblExp> tblExps
        {
            get
            {
                if ((_tblExps == null))
                {
                    _tblExps = base.CreateObjectSet<tblExp>("tblExps");
                }
                return _tblExps;
            }
        }

        public ObjectSet<tblExpFont> tblExpFonts
        {
            get
            {
                if ((_tblExpFonts == null))
                {
                    _tblExpFonts = base.CreateObjectSet<tblExpFont>("tblExpFonts");
                }
                return _tblExpFonts;
            }
        }

        public ObjectSet<tblExpType> tblExpTypes
        {
            get
            {
                if ((_tblExpTypes == null))
                {
                    _tblExpTypes = base.CreateObjectSet<tblExpType>("tblExpTypes");
                }
                return _tblExpTypes;
            }
        }

        public ObjectSet<tblInbox> tblInboxes
        {
            get
            {
                if ((_tblInboxes == null))
                {
                    _tblInboxes = base.CreateObjectSet<tblInbox>("tblInboxes");
                }
                return _tblInboxes;
            }
        }

        public ObjectSet<tblMyExp> tblMyExps
        {
            get
            {
                if ((_tblMyExps == null))
                {
                    _tblMyExps = base.CreateObjectSet<tblMyExp>("tblMyExps");
                }
                return _tblMyExps;
            }
        }

        public ObjectSet<tblOutbox> tblOutboxes
        {
            get
            {
                if ((_tblOutboxes == null))
                {
                    _tblOutboxes = base.CreateObjectSet<tblOutbox>("tblOutboxes");
                }
                return _tblOutboxes;
            }
        }

        public ObjectSet<tblState> tblStates
        {
            get
            {
                if ((_tblStates == null))
                {
                    _tblStates = base.CreateObjectSet<tblState>("tblStates");
                }
                return _tblStates;
            }
        }

        /// <summary>
        /// Each AddTo method adds an entity to the named entity set in the Added state. Nothing is
        /// written until SaveChanges is called on this context. The set name string must match the
        /// one used by the matching property above.
        /// </summary>
        public void AddTotblAccounts(tblAccount tblAccount)
        {
            this.AddObject("tblAccounts", tblAccount);
        }

        public void AddTotblAds(tblAd tblAd)
        {
            this.AddObject("tblAds", tblAd);
        }

        public void AddTotblCalendarEvents(tblCalendarEvent tblCalendarEvent)
        {
            this.AddObject("tblCalendarEvents", tblCalendarEvent);
        }

        public void AddTotblConfigs(tblConfig tblConfig)
        {
            this.AddObject("tblConfigs", tblConfig);
        }

        public void AddTotblExps(tblExp tblExp)
        {
            this.AddObject("tblExps", tblExp);
        }

        public void AddTotblExpFonts(tblExpFont tblExpFont)
        {
            this.AddObject("tblExpFonts", tblExpFont);
        }

        public void AddTotblExpTypes(tblExpType tblExpType)
        {
            this.AddObject("tblExpTypes", tblExpType);
        }

        public void AddTotblInboxes(tblInbox tblInbox)
        {
            this.AddObject("tblInboxes", tblInbox);
        }

        public void AddTotblMyExps(tblMyExp tblMyExp)
        {
            this.AddObject("tblMyExps", tblMyExp);
        }

        public void AddTotblOutboxes(tblOutbox tblOutbox)
        {
            this.AddObject("tblOutboxes", tblOutbox);
        }

        public void AddTotblStates(tblState tblState)
        {
            this.AddObject("tblStates", tblState);
        }
    }
}
