/*
 * Writes compressed backups of the database file and merges such backups back into the live
 * database. BackupNow copies the database to a temporary file and gzips that copy to the
 * destination. ImportBackup reverses this: it gunzips to a temporary file and opens it with the
 * shared connection string and key. It then checks that the stored key matches this machine's code
 * and that the backup's major version is not newer. Two merges then feed one destination context,
 * which is saved once if anything changed. Both public methods swallow exceptions inside their try
 * blocks and report through the return value.
 */
namespace Drabera.Logic
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using Drabera.Data;
    using System.Windows.Media.Animation;
    using Drabera.Properties;

    public class BackupManager
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool BackupNow(string destFilename)
        {
            try
            {
                // The GUID gives a unique file name under TempDir, so compression works on a copy
                // rather than on Config.DBFile itself.
                var tmpFilename = Config.TempDir + System.Guid.NewGuid().ToString();
                File.Copy(Config.DBFile, tmpFilename);
                Utility.CompressToGzipFile(tmpFilename, destFilename);
                // Reached only when copying and compressing both succeed; any exception makes the
                // method return false.
                File.Delete(tmpFilename);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Upserts dictionary rows from the backup that were edited at or after the destination's
        /// newest edit, matching on xServerID. Rows that are found get overwritten, and rows that
        /// are missing get added. The result is the number of source rows applied, counting updates
        /// and additions alike.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static int UpdateWordsFromBackup(RubiDB srcDB, RubiDB destDB)
        {
            int trans = 0;
            // The newest edit date already in the destination sets the cutoff; an empty table, or
            // one without edit dates, takes every dated row.
            var lastRecord = destDB.tblExps.OrderByDescending(t => t.xLastEditDate).FirstOrDefault();
            // Second-precision Gregorian text compared with SQLite datetime(); for example,
            // 2020-01-05 10:00:00 selects rows edited at or after that second.
            var comStr = (lastRecord?.xLastEditDate ?? DateTime.MinValue).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            // Because the comparison is >= rather than >, source rows stamped with exactly the
            // cutoff second are applied again and counted.
            foreach (var dbImportedExp in
                            srcDB.ExecuteStoreQuery<tblExp>("Select * from tblExp WHERE datetime(xLastEditDate)>={0}", comStr))
            {
                // Matching uses the server ID only; changes stay tracked in the context and are
                // written only when ImportBackup calls SaveChanges.
                var record = destDB.tblExps.Where(t => t.xServerID == dbImportedExp.xServerID).FirstOrDefault();
                if (record != null)
                {
                    record.xLastEditDate = dbImportedExp.xLastEditDate;
                    // Applied rows lose their last-visit date and are forced active, whatever the
                    // backup holds.
                    record.xLastVisitDate = null;
                    record.xExpTypeID = dbImportedExp.xExpTypeID;
                    record.xFrom = dbImportedExp.xFrom;
                    record.xFromAccountName = dbImportedExp.xFromAccountName;
                    record.xEN = dbImportedExp.xEN;
                    record.xFA = dbImportedExp.xFA;
                    record.xRate = dbImportedExp.xRate;
                    record.xUserRated = dbImportedExp.xUserRated;
                    record.xUserRateSubmited = dbImportedExp.xUserRateSubmited;
                    record.xNewGet = dbImportedExp.xNewGet;
                    record.xActive = true;
                }
                else
                {
                    // New rows also take the creation date and server ID, which the update branch
                    // leaves untouched.
                    var newrecord = new tblExp();
                    newrecord.xServerID = dbImportedExp.xServerID;
                    newrecord.xCreateDate = dbImportedExp.xCreateDate;
                    newrecord.xLastEditDate = dbImportedExp.xLastEditDate;
                    newrecord.xExpTypeID = dbImportedExp.xExpTypeID;
                    newrecord.xFrom = dbImportedExp.xFrom;
                    newrecord.xFromAccountName = dbImportedExp.xFromAccountName;
                    newrecord.xEN = dbImportedExp.xEN;
                    newrecord.xFA = dbImportedExp.xFA;
                    newrecord.xRate = dbImportedExp.xRate;
                    newrecord.xUserRated = dbImportedExp.xUserRated;
                    newrecord.xUserRateSubmited = dbImportedExp.xUserRateSubmited;
                    newrecord.xNewGet = dbImportedExp.xNewGet;
                    newrecord.xActive = true;
                    destDB.tblExps.AddObject(newrecord);
                }
                trans++;
            }
            return trans;
        }

        /// <summary>
        /// Adds the backup's personal entries whose xEN and xFA both differ from every destination
        /// row; an entry that matches on either field is skipped, not merged. Returns the number of
        /// entries added.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static int ImportNewWordFromBackup(RubiDB srcDB, RubiDB destDB)
        {
            int trans = 0;

            // ToList loads every source row into memory before the loop starts querying destDB.
            var srcExps = srcDB.tblMyExps.Select(p => p).ToList();

            foreach (var dbImportedExp in srcExps)
            {
                var existing = destDB.tblMyExps.Where(p => p.xEN == dbImportedExp.xEN || p.xFA == dbImportedExp.xFA).FirstOrDefault();

                if (existing == null)
                {
                    var record = new tblMyExp();
                    record.xUnadvisedImport = dbImportedExp.xUnadvisedImport;
                    record.xCreateDate = dbImportedExp.xCreateDate;
                    record.xReviewForServerID = dbImportedExp.xReviewForServerID;
                    record.xExpTypeID = dbImportedExp.xExpTypeID;
                    record.xUserExpTypeName = dbImportedExp.xUserExpTypeName;
                    record.xEN = dbImportedExp.xEN;
                    record.xFA = dbImportedExp.xFA;
                    record.xRate = dbImportedExp.xRate;
                    record.xUserRated = dbImportedExp.xUserRated;
                    record.xDeleted = dbImportedExp.xDeleted;
                    record.xSubmited = dbImportedExp.xSubmited;
                    destDB.tblMyExps.AddObject(record);
                    trans++;
                }

            }

            return trans;
        }


        /// <summary>
        /// Returns the total of updated and added rows. The result is 0 when decompression fails or
        /// the key or version check rejects the backup. On an exception nothing is saved, though
        /// the count already added from the first merge is still returned.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static int ImportBackup(string srcFilename)
        {
            int tran = 0;
            var tmpFilename = Config.TempDir + System.Guid.NewGuid().ToString();
            if (Utility.DecompressFromGzipFile(srcFilename, tmpFilename))
            {
                try
                {
                    // The connection string template is filled with the temporary file path and
                    // Config.DBK.
                    using (var srcDB = new RubiDB(string.Format(Resources.ConnectionString, tmpFilename, Config.DBK)))
                    {
                        var srcDBKey = srcDB.tblConfigs.Where(p => p.xKey == "Key").FirstOrDefault();
                        // Only a backup whose stored Key equals SystemInfo.UniqeSysCode is
                        // imported; a backup made on another system yields 0.
                        if (srcDBKey != null && srcDBKey.xValue == SystemInfo.UniqeSysCode)
                        {
                            var srcDBVersion = srcDB.tblConfigs.Where(p => p.xKey == "Version").FirstOrDefault();
                            if (srcDBVersion != null)
                            {
                                // Only the text before the first dot is compared: "3.2" gives 3,
                                // which is accepted when Config.Version is 3 or more.
                                var version = float.Parse(srcDBVersion.xValue.Split('.')[0]);
                                if (version <= Config.Version)
                                {
                                    using (var destDB = RubiDB.Connect())
                                    {
                                        tran += UpdateWordsFromBackup(srcDB, destDB);

                                        tran += ImportNewWordFromBackup(srcDB, destDB);

                                        // Both merges share destDB, so one SaveChanges commits
                                        // them together, and nothing is written when no row was
                                        // touched.
                                        if (tran > 0)
                                            destDB.SaveChanges();
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            return tran;
        }
    }
}
