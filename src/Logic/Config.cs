/*
 * Holds the application's settings as static fields with built-in defaults, and persists a subset
 * of them as key/value text rows in the tblConfig table of the local database. Load empties the
 * temp folder, then either reads every stored key back into the fields or, when the table is
 * empty, seeds it from the current defaults; either way it then increments the in-memory run
 * count. Load also compacts the database file when it has grown past twice its last compacted
 * size. Save writes the fields back into the existing rows and syncs the Windows startup registry
 * entry. The current account lives apart from the rows, and every replacement of it raises
 * OnChangeAccount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Objects;
using System.Reflection;
using System.IO;
using System.Windows.Media;
using Drabera.Data;
using static Drabera.Controls.Rubi;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Drabera.Logic
{
    public class Config
    {
        /// <summary>
        /// Neither Load nor Save reads or writes this value.
        /// </summary>
        public static string DBK = "$RubiDB#";
        /// <summary>
        /// Load builds the same path on its own for its file-size check, so changing this field
        /// does not move that check.
        /// </summary>
        public static string DBFile = AppDomain.CurrentDomain.BaseDirectory + "RubiDB.rubi";
        /// <summary>
        /// StandbyWait, ReCharacterWait, AfterReCharacterWait, DialogTimeOut, the sound paths and
        /// the ad type and result limits are not stored by Load or Save, so each process starts
        /// from these initializers.
        /// </summary>
        public static int StandbyWait = 3;
        public static int ReCharacterWait = 180;
        public static int AfterReCharacterWait = 3;
        /// <summary>
        /// 1024 * 200 = 204800 bytes. This is the baseline for the vacuum check in Load, which
        /// compacts once the file exceeds twice this value, 409600 bytes.
        /// </summary>
        public static long LastDBSizeAfterVacuum = 1024 * 200;
        public static bool RunAtSartup = true;
        /// <summary>
        /// Stored as text and incremented at the end of every Load, so the stored value only
        /// advances when Save runs afterwards.
        /// </summary>
        public static int RunCount = 0;
        public static bool HiddenRubi = false;
        /// <summary>
        /// Stored as the enum's integer value and cast back in Load.
        /// </summary>
        public static RubiCharacterSize CharacterSize = RubiCharacterSize.Big;
        public static int DialogTimeOut = 30;
        public static bool EnableSounds = true;
        public static string ClickSound = AppDomain.CurrentDomain.BaseDirectory + @"Sounds\click.mp3";
        public static string AlertSound = AppDomain.CurrentDomain.BaseDirectory + @"Sounds\alert.mp3";
        public static string WarningSound = AppDomain.CurrentDomain.BaseDirectory + @"Sounds\warning.mp3";
        public static string CalendarAlarm = AppDomain.CurrentDomain.BaseDirectory + @"Sounds\CalendarAlarm.wav";
        public static string CalendarRegulate = AppDomain.CurrentDomain.BaseDirectory + @"Sounds\CalendarRegulate.wav";
        public static int AdsCheckWait = 15;
        public static int LastVisitedAdsIndex = 0;
        public static int AdsExpTypeID = 15;
        public static int MaxFindResult = 10;
        public static int MaxShowExpDaily = 10;
        public static bool AutoClose = true;
        public static bool UseGoogleSpeech = false;
        /// <summary>
        /// Has no initializer, so both font names stay null until Load reads them. On a first run
        /// the seeded rows carry a null value.
        /// </summary>
        public static string EnFontName;
        public static string FaFontName;
        public static int EnFontSize = 20;
        public static int FaFontSize = 20;
        public static bool OnlyUserExp = false;
        public static bool AutoSpeak = true;
        public static int SpeakSpeed = -5;
        public static bool ShowExpAtStartup = true;
        public static int NextExpWait = 300;
        public static int ShowExpWait = 15;
        /// <summary>
        /// Stored through Color.ToString, which yields the "#AARRGGBB" form (White becomes
        /// "#FFFFFFFF"). ColorConverter parses that form back in Load.
        /// </summary>
        public static Color BackgroundColor = Colors.White;
        public static Color ForegroundColor = Colors.Black;
        public static string BackgroundImage = AppDomain.CurrentDomain.BaseDirectory + @"Pictures\BackgroundImage\Clouds.jpg";
        public static double BackgroundImageOpacity = 0.8;
        /// <summary>
        /// Stored as the integer value of the Stretch enum.
        /// </summary>
        public static System.Windows.Media.Stretch BackgroundImageMode = System.Windows.Media.Stretch.UniformToFill;
        public static int HijriCalendarAdjustment = -1;
        /// <summary>
        /// Starts as an empty account marked IsEmpty. Replace it only through the Account property,
        /// so that OnChangeAccount fires.
        /// </summary>
        private static Account account = new Account { IsEmpty = true };
        public static bool ShowUpgradeMessage = true;
        public static bool AllowConnectToInternet = false;
        /// <summary>
        /// 5 * 60 = 300. Of the sync waits, only SyncWait (1 * 60 * 60 = 3600) is stored by Load
        /// and Save.
        /// </summary>
        public static int FirstSyncWait = 5 * 60;
        /// <summary>
        /// Holds default(DateTime) until some code assigns it. It is not persisted.
        /// </summary>
        public static DateTime LastTrySyncTime;
        public static int RetrySyncWait = 60;
        public static int EmergencySyncWait = 5 * 60;
        public static int SyncWait = 1 * 60 * 60;
        public static int MaxSubmitRecord = 5;
        /// <summary>
        /// Format strings with a {0} placeholder. The translate format also takes {1} and ends in
        /// "q=" so query text can be appended. Both are stored, so values loaded from the database
        /// replace these initializers.
        /// </summary>
        public static string GoogleSpeechUrlFormat = "http://www.gstatic.com/dictionary/static/sounds/de/0/{0}.mp3";
        public static string GoogleTranslateUrlFormat = @"http://translate.google.com/translate_a/t?client=t&hl=en&sl={0}&tl={1}&multires=1&prev=enter&oc=3&ssel=7&tsel=7&q=";

        /// <summary>
        /// Rebuilt on each read from the executing assembly's Major and Minor numbers, parsed with
        /// the invariant culture. For example, 2.5.x.x becomes the text "2.5" and then the value
        /// 2.5f.
        /// </summary>
        public static float Version
        {
            get
            {
                Version ver = new AssemblyName(Assembly.GetExecutingAssembly().FullName).Version;
                return float.Parse(String.Format("{0}.{1}", ver.Major, ver.Minor), System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Creates the folder under the base directory on every read if it is missing, so callers
        /// always get an existing path ending in a backslash.
        /// </summary>
        public static string TempDir
        {
            get
            {
                string temp = AppDomain.CurrentDomain.BaseDirectory + "Temp\\";
                if (!Directory.Exists(temp))
                {
                    Directory.CreateDirectory(temp);
                }
                return temp;
            }
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so each read returns a fresh value from 2 to 8.
        /// </summary>
        public static int NextAdsWait
        {
            get
            {
                return Logic.Utility.Random.Next(2, 9);
            }
        }

        /// <summary>
        /// The setter raises OnChangeAccount on every assignment, even when the same instance is
        /// assigned again. A null value is stored as given.
        /// </summary>
        public static Account Account
        {
            get { return account; }
            set
            {
                account = value;
                if (OnChangeAccount != null)
                {
                    OnChangeAccount();
                }
            }
        }

        /// <summary>
        /// Handlers run synchronously inside the Account setter, on the caller's thread.
        /// </summary>
        public static event Action OnChangeAccount;

        /// <summary>
        /// Logs out the current instance before replacing it with a fresh empty account. The
        /// replacement raises OnChangeAccount.
        /// </summary>
        public static void Logout()
        {
            Account.Logout();
            Account = new Account { IsEmpty = true };
        }

        /// <summary>
        /// Empty table: seeds every key from the current field values. Non-empty table: every
        /// listed key must be present, because First throws InvalidOperationException on a missing
        /// row, and a malformed value makes the Parse calls throw.
        /// </summary>
        public static void Load()
        {
            ClearTempDir();

            using (RubiDB db = RubiDB.Connect())
            {
                ObjectSet<tblConfig> dbConfigs = db.tblConfigs;
                // Materialises every row once, so each key lookup below runs in memory rather than
                // as a separate query.
                List<tblConfig> dbConfigList = (from e in dbConfigs select e).ToList();
                if (dbConfigList != null && dbConfigList.Count > 0)
                {
                    LastDBSizeAfterVacuum= int.Parse(dbConfigList.Where(e => e.xKey == "LastDBSizeAfterVacuum").First().xValue);
                    string dbFile = AppDomain.CurrentDomain.BaseDirectory + "RubiDB.rubi";
                    FileInfo fileInfo = new FileInfo(dbFile);
                    // With a stored baseline of 204800 bytes, a 500000-byte file exceeds 409600
                    // and is vacuumed. A 400000-byte file is left alone.
                    if (fileInfo.Length > (LastDBSizeAfterVacuum * 2))
                    {
                        db.ExecuteStoreCommand("vacuum");
                        // A fresh FileInfo is needed because the earlier instance may still report
                        // the length it cached before the vacuum.
                        fileInfo = new FileInfo(dbFile);
                        // The new baseline is kept in memory only, until Save writes it.
                        LastDBSizeAfterVacuum= fileInfo.Length;
                    }
                    // bool.Parse accepts the "True" and "False" text that ToString writes during
                    // seeding and Save.
                    RunCount = int.Parse(dbConfigList.Where(e => e.xKey == "RunCount").First().xValue);
                    AutoClose = bool.Parse(dbConfigList.Where(e => e.xKey == "AutoClose").First().xValue);
                    AllowConnectToInternet = bool.Parse(dbConfigList.Where(e => e.xKey == "AllowConnectToInternet").First().xValue);
                    RunAtSartup = bool.Parse(dbConfigList.Where(e => e.xKey == "RunAtSartup").First().xValue);
                    EnableSounds = bool.Parse(dbConfigList.Where(e => e.xKey == "EnableSounds").First().xValue);
                    GoogleSpeechUrlFormat = dbConfigList.Where(e => e.xKey == "GoogleSpeechUrlFormat").First().xValue;
                    GoogleTranslateUrlFormat = dbConfigList.Where(e => e.xKey == "GoogleTranslateUrlFormat").First().xValue;
                    UseGoogleSpeech = bool.Parse(dbConfigList.Where(e => e.xKey == "UseGoogleSpeech").First().xValue);
                    EnFontName = dbConfigList.Where(e => e.xKey == "EnFontName").First().xValue;
                    FaFontName = dbConfigList.Where(e => e.xKey == "FaFontName").First().xValue;
                    EnFontSize = int.Parse(dbConfigList.Where(e => e.xKey == "EnFontSize").First().xValue);
                    FaFontSize = int.Parse(dbConfigList.Where(e => e.xKey == "FaFontSize").First().xValue);
                    OnlyUserExp = bool.Parse(dbConfigList.Where(e => e.xKey == "OnlyUserExp").First().xValue);
                    HiddenRubi = bool.Parse(dbConfigList.Where(e => e.xKey == "HiddenRubi").First().xValue);
                    AutoSpeak = bool.Parse(dbConfigList.Where(e => e.xKey == "AutoSpeak").First().xValue);
                    SpeakSpeed = int.Parse(dbConfigList.Where(e => e.xKey == "SpeakSpeed").First().xValue);
                    ShowExpAtStartup = bool.Parse(dbConfigList.Where(e => e.xKey == "ShowExpAtStartup").First().xValue);
                    NextExpWait = int.Parse(dbConfigList.Where(e => e.xKey == "NextExpWait").First().xValue);
                    ShowExpWait = int.Parse(dbConfigList.Where(e => e.xKey == "ShowExpWait").First().xValue);
                    // The cast does not check the integer against the enum's defined members.
                    CharacterSize = (RubiCharacterSize)int.Parse(dbConfigList.Where(e => e.xKey == "CharacterSize").First().xValue);
                    BackgroundColor = (Color)ColorConverter.ConvertFromString(dbConfigList.Where(e => e.xKey == "BackgroundColor").First().xValue);
                    ForegroundColor = (Color)ColorConverter.ConvertFromString(dbConfigList.Where(e => e.xKey == "ForegroundColor").First().xValue);
                    BackgroundImage = dbConfigList.Where(e => e.xKey == "BackgroundImage").First().xValue;
                    BackgroundImageMode = (Stretch)int.Parse(dbConfigList.Where(e => e.xKey == "BackgroundImageMode").First().xValue);
                    // double.ToString and double.Parse both use the current culture, so the stored
                    // text matches the decimal separator of the culture that wrote it.
                    BackgroundImageOpacity = double.Parse(dbConfigList.Where(e => e.xKey == "BackgroundImageOpacity").First().xValue);
                    SyncWait = int.Parse(dbConfigList.Where(e => e.xKey == "SyncWait").First().xValue);
                    AdsCheckWait = int.Parse(dbConfigList.Where(e => e.xKey == "AdsCheckWait").First().xValue);
                    MaxSubmitRecord = int.Parse(dbConfigList.Where(e => e.xKey == "MaxSubmitRecord").First().xValue);
                    HijriCalendarAdjustment = int.Parse(dbConfigList.Where(e => e.xKey == "HijriCalendarAdjustment").First().xValue);
                    LastVisitedAdsIndex = int.Parse(dbConfigList.Where(e => e.xKey == "LastVisitedAdsIndex").First().xValue);

                    // A null result leaves the current account, and so the event, untouched.
                    Account acc = Account.Load(db);
                    if (acc != null)
                    {
                        Account = acc;
                    }
                }
                else
                {
                    // First run. Each key is written from the field's current default, using the
                    // same text forms Load parses, so a later Load finds every key it needs.
                    dbConfigs.AddObject(new tblConfig { xKey = "RunCount", xValue = RunCount.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "Version", xValue = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.0}", Version) });
                    // Key and Version are not read by Load: RubiDB.DBChecker and
                    // BackupManager.ImportBackup check Key against this machine's code.
                    dbConfigs.AddObject(new tblConfig { xKey = "Key", xValue = SystemInfo.UniqeSysCode });
                    dbConfigs.AddObject(new tblConfig { xKey = "AutoClose", xValue = AutoClose.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "LastDBSizeAfterVacuum", xValue = LastDBSizeAfterVacuum.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "AllowConnectToInternet", xValue = AllowConnectToInternet.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "RunAtSartup", xValue = RunAtSartup.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "EnableSounds", xValue = EnableSounds.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "GoogleSpeechUrlFormat", xValue = GoogleSpeechUrlFormat });
                    dbConfigs.AddObject(new tblConfig { xKey = "GoogleTranslateUrlFormat", xValue = GoogleTranslateUrlFormat });
                    dbConfigs.AddObject(new tblConfig { xKey = "UseGoogleSpeech", xValue = UseGoogleSpeech.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "EnFontName", xValue = EnFontName });
                    dbConfigs.AddObject(new tblConfig { xKey = "FaFontName", xValue = FaFontName });
                    dbConfigs.AddObject(new tblConfig { xKey = "EnFontSize", xValue = EnFontSize.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "FaFontSize", xValue = FaFontSize.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "OnlyUserExp", xValue = OnlyUserExp.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "HiddenRubi", xValue = HiddenRubi.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "AutoSpeak", xValue = AutoSpeak.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "SpeakSpeed", xValue = SpeakSpeed.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "ShowExpAtStartup", xValue = ShowExpAtStartup.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "NextExpWait", xValue = NextExpWait.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "ShowExpWait", xValue = ShowExpWait.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "CharacterSize", xValue = ((int)CharacterSize).ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "BackgroundColor", xValue = BackgroundColor.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "ForegroundColor", xValue = ForegroundColor.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "BackgroundImage", xValue = BackgroundImage });
                    dbConfigs.AddObject(new tblConfig { xKey = "BackgroundImageMode", xValue = ((int)BackgroundImageMode).ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "BackgroundImageOpacity", xValue = BackgroundImageOpacity.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "SyncWait", xValue = SyncWait.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "AdsCheckWait", xValue = AdsCheckWait.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "MaxSubmitRecord", xValue = MaxSubmitRecord.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "HijriCalendarAdjustment", xValue = HijriCalendarAdjustment.ToString() });
                    dbConfigs.AddObject(new tblConfig { xKey = "LastVisitedAdsIndex", xValue = LastVisitedAdsIndex.ToString() });
                    // Commits all seeded rows in a single call.
                    db.SaveChanges();
                }
            }
            // Runs on both paths. On a first run the seeded row holds 0 while the field becomes 1.
            RunCount++;
        }

        /// <summary>
        /// Writes the current field values into rows that must already exist. Every key, including
        /// Version, must be present, or First throws before anything is committed.
        /// </summary>
        public static void Save()
        {
            // Runs before the database update, so the registry entry changes even if the row
            // updates then throw.
            SetRunAtStartup(RunAtSartup);
            
            using (RubiDB db = RubiDB.Connect())
            {
                ObjectSet<tblConfig> dbConfigs = db.tblConfigs;
                var configs = from e in dbConfigs select e;
                if (configs != null)
                {
                    // Assigning xValue changes entities the context tracks. The single SaveChanges
                    // below commits them all together.
                    configs.Where(e => e.xKey == "RunCount").First().xValue = RunCount.ToString();
                    // Writes the current assembly version with one decimal place. For example,
                    // 2.5f becomes "2.5" and 3f becomes "3.0".
                    configs.Where(e => e.xKey == "Version").First().xValue = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.0}", Version);
                    configs.Where(e => e.xKey == "AutoClose").First().xValue = AutoClose.ToString();
                    configs.Where(e => e.xKey == "LastDBSizeAfterVacuum").First().xValue = LastDBSizeAfterVacuum.ToString();
                    configs.Where(e => e.xKey == "AllowConnectToInternet").First().xValue = AllowConnectToInternet.ToString();
                    configs.Where(e => e.xKey == "RunAtSartup").First().xValue = RunAtSartup.ToString();
                    configs.Where(e => e.xKey == "EnableSounds").First().xValue = EnableSounds.ToString();
                    configs.Where(e => e.xKey == "GoogleSpeechUrlFormat").First().xValue = GoogleSpeechUrlFormat;
                    configs.Where(e => e.xKey == "GoogleTranslateUrlFormat").First().xValue = GoogleTranslateUrlFormat;
                    configs.Where(e => e.xKey == "UseGoogleSpeech").First().xValue = UseGoogleSpeech.ToString();
                    configs.Where(e => e.xKey == "EnFontName").First().xValue = EnFontName;
                    configs.Where(e => e.xKey == "FaFontName").First().xValue = FaFontName;
                    configs.Where(e => e.xKey == "EnFontSize").First().xValue = EnFontSize.ToString();
                    configs.Where(e => e.xKey == "FaFontSize").First().xValue = FaFontSize.ToString();
                    configs.Where(e => e.xKey == "OnlyUserExp").First().xValue = OnlyUserExp.ToString();
                    configs.Where(e => e.xKey == "HiddenRubi").First().xValue = HiddenRubi.ToString();
                    configs.Where(e => e.xKey == "AutoSpeak").First().xValue = AutoSpeak.ToString();
                    configs.Where(e => e.xKey == "SpeakSpeed").First().xValue = SpeakSpeed.ToString();
                    configs.Where(e => e.xKey == "ShowExpAtStartup").First().xValue = ShowExpAtStartup.ToString();
                    configs.Where(e => e.xKey == "NextExpWait").First().xValue = NextExpWait.ToString();
                    configs.Where(e => e.xKey == "ShowExpWait").First().xValue = ShowExpWait.ToString();
                    configs.Where(e => e.xKey == "CharacterSize").First().xValue = ((int)CharacterSize).ToString();
                    configs.Where(e => e.xKey == "BackgroundColor").First().xValue = BackgroundColor.ToString();
                    configs.Where(e => e.xKey == "ForegroundColor").First().xValue = ForegroundColor.ToString();
                    configs.Where(e => e.xKey == "BackgroundImage").First().xValue = BackgroundImage;
                    configs.Where(e => e.xKey == "BackgroundImageMode").First().xValue = ((int)BackgroundImageMode).ToString();
                    configs.Where(e => e.xKey == "BackgroundImageOpacity").First().xValue = BackgroundImageOpacity.ToString();
                    configs.Where(e => e.xKey == "SyncWait").First().xValue = SyncWait.ToString();
                    configs.Where(e => e.xKey == "AdsCheckWait").First().xValue = AdsCheckWait.ToString();
                    configs.Where(e => e.xKey == "MaxSubmitRecord").First().xValue = MaxSubmitRecord.ToString();
                    configs.Where(e => e.xKey == "HijriCalendarAdjustment").First().xValue = HijriCalendarAdjustment.ToString();
                    configs.Where(e => e.xKey == "LastVisitedAdsIndex").First().xValue = LastVisitedAdsIndex.ToString();
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Uses the machine-wide Run key. The value name is the assembly name and the data is the
        /// executable path.
        /// </summary>
        private static void SetRunAtStartup(bool InStartup)
        {
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
            {
                string appName = Assembly.GetExecutingAssembly().GetName().Name;
                string appPath = Application.ExecutablePath;
                object registeredValue = rk.GetValue(appName);
                if (InStartup)
                {
                    // Also rewrites the entry when the stored path differs from the running
                    // executable's path, for example after the program is moved.
                    if (registeredValue == null || registeredValue.ToString() != appPath)
                    {
                        rk.SetValue(appName, Application.ExecutablePath);
                    }
                }
                else
                {
                    // Deletes the entry only when it exists, since DeleteValue without the throw
                    // flag raises on a missing value.
                    if (registeredValue != null)
                    {
                        rk.DeleteValue(appName);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes only top-level files, not subfolders, and runs at the start of Load.
        /// </summary>
        private static void ClearTempDir()
        {
            // The TempDir getter creates the folder, so this check always passes.
            if (Directory.Exists(TempDir))
            {
                string[] files = Directory.GetFiles(TempDir);
                foreach (string file in files)
                {
                    // A file that cannot be deleted, such as one still open, is skipped silently
                    // and left for the next Load.
                    try
                    {
                        File.Delete(file);
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Builds a new dictionary from the current account on each call. Later account changes are
        /// not reflected in a dictionary already returned.
        /// </summary>
        public static Dictionary<string, object> GetAdsLibConfig()
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("IsEmpty", Account.IsEmpty);
            data.Add("ServerID", Account.ServerID);
            data.Add("Name", Account.Name);
            data.Add("Gender", Account.Gender);
            data.Add("Rate", Account.Rate);
            data.Add("IsVip", Account.VIP);
            // The key here is "IsVip", while the account property is VIP.
            data.Add("AllowUpgrade", Account.AllowUpgrade);
            data.Add("AllowReview", Account.AllowReview);
            data.Add("AllowRate", Account.AllowRate);
            return data;
        }
    }
}
