/*
 * Holds one locally stored user account and maps it to and from a tblAccounts row. Create parses
 * server account data, builds an account and saves it. Load reads the first stored row, and Save
 * updates the row with the same ID or inserts one. Logout deletes that row. A StateID of 0 is
 * stored as a null database value and read back as 0. The four administrator flags travel as a
 * four-character string of '0' and '1' characters through GetPermissions and SetPermissions.
 */
using System;
using System.Linq;
using Drabera.Data;

namespace Drabera.Logic
{
    public class Account
    {
        /// <summary>
        /// When true, Logout returns without touching the database.
        /// </summary>
        public bool IsEmpty = false;
        public int ID;
        public int ServerID;
        public string Email;
        public string Password;
        public bool Gender;
        public string Name;
        public int StateID;
        public string City;
        public float Rate;

        #region Administrator

        public bool VIP;
        public bool AllowUpgrade;
        public bool AllowReview;
        public bool AllowRate;

        #endregion

        public void Save()
        {
            using (RubiDB db = RubiDB.Connect())
            {
                var info = db.tblAccounts.FirstOrDefault(x => x.xID == this.ID);
                if (info != null)
                {
                    info.xServerID = ServerID;
                    info.xEmail = Email;
                    info.xPassword = Password;
                    info.xGender = Gender;
                    info.xName = Name;
                    info.xStateID = StateID == 0 ? null : (long?)StateID;
                    info.xCity = City;
                    info.xRate = Rate;
                    info.xVIP = VIP;
                    info.xAllowUpgrade = AllowUpgrade;
                    info.xAllowReview = AllowReview;
                    info.xAllowRate = AllowRate;
                    db.SaveChanges();
                }
                else
                {
                    var newInfo = new tblAccount();
                    newInfo.xServerID = ServerID;
                    newInfo.xEmail = Email;
                    newInfo.xPassword = Password;
                    newInfo.xGender = Gender;
                    newInfo.xName = Name;
                    newInfo.xStateID = StateID == 0 ? null : (long?)StateID;
                    newInfo.xCity = City;
                    newInfo.xRate = Rate;
                    newInfo.xVIP = VIP;
                    newInfo.xAllowUpgrade = AllowUpgrade;
                    newInfo.xAllowReview = AllowReview;
                    newInfo.xAllowRate = AllowRate;
                    db.tblAccounts.AddObject(newInfo);
                    db.SaveChanges();
                    // The ID assigned to the new row on SaveChanges is copied back, so later Save
                    // and Logout calls find this row instead of inserting again.
                    this.ID = (int)newInfo.xID;
                }
            }
        }

        public static Account Load(RubiDB db)
        {
            // Only the first row is read, with no filter or ordering; an empty table gives null.
            var info = db.tblAccounts.Select(x => x).FirstOrDefault();
            if (info != null)
            {
                var account = new Account();
                account.ID = (int)info.xID;
                account.ServerID = (int)info.xServerID.Value;
                account.Email = info.xEmail;
                account.Password = info.xPassword;
                account.Gender = info.xGender;
                account.Name = info.xName;
                account.StateID = info.xStateID.HasValue ? (int)info.xStateID.Value : 0;
                account.City = info.xCity;
                account.Rate = (float)info.xRate;
                account.VIP = info.xVIP;
                account.AllowUpgrade = info.xAllowUpgrade;
                account.AllowReview = info.xAllowReview;
                account.AllowRate = info.xAllowRate;
                return account;
            }
            return null;
        }

        public void Logout()
        {
            if (this.IsEmpty)
                return;
            using (RubiDB db = RubiDB.Connect())
            {
                var info = db.tblAccounts.FirstOrDefault(x => x.xID == this.ID);
                if (info != null)
                {
                    db.tblAccounts.DeleteObject(info);
                    db.SaveChanges();
                }
            }
        }

        public string GetPermissions()
        {
            // Example: VIP true, AllowUpgrade false, AllowReview true, AllowRate false gives
            // "1010", which SetPermissions reads back into the same flags.
            return String.Format("{0}{1}{2}{3}", VIP ? 1 : 0, this.AllowUpgrade ? 1 : 0, this.AllowReview ? 1 : 0, this.AllowRate ? 1 : 0);
        }

        public bool SetPermissions(string permissions)
        {
            // Strings shorter than four characters return false and leave the flags unchanged;
            // characters past the fourth are ignored, and anything other than '1' counts as false.
            if (permissions.Length < 4)
                return false;

            VIP = permissions[0] == '1';
            AllowUpgrade = permissions[1] == '1';
            AllowReview = permissions[2] == '1';
            AllowRate = permissions[3] == '1';
            return true;
        }

        public static Account Create(string email, string password, string accountData)
        {
            Account info = null;
            // Any parse failure, or any exception thrown by Save, is caught and turned into a null
            // result.
            try
            {
                // Expects at least seven newline-separated fields: server ID, gender ('1' means
                // true), name, state ID, city, rate and the permission string; extra fields are
                // ignored. Example: "12\n1\nName\n3\nCity\n4\n1010" gives ServerID 12, Gender
                // true, StateID 3 and Rate 4, with the flags set as in GetPermissions.
                string[] tmp = accountData.Split('\n');
                if (tmp.Length < 7)
                    return null;
                info = new Account()
                    {
                        ServerID = int.Parse(tmp[0]),
                        Email = email,
                        Password = password,
                        Gender = tmp[1]== "1",
                        Name = tmp[2],
                        StateID = int.Parse(tmp[3]),
                        City = tmp[4],
                        Rate = short.Parse(tmp[5])
                    };
                // A permission field shorter than four characters rejects the whole account before
                // anything is saved.
                if (!info.SetPermissions(tmp[6]))
                    return null;
                info.Save();
                return info;

            }
            catch { return null; }
        }
    }
}
