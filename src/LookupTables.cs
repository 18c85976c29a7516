/*
 * Holds three static string-to-integer maps shared across the program, and each stays null until
 * some code assigns it.
 */
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Collections.Generic;

class LookupTables {
    internal static Dictionary<string, int> FirstMap;
    internal static Dictionary<string, int> SecondMap;
    internal static Dictionary<string, int> ThirdMap;
}
