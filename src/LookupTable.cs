/*
 * Holds one static string-to-integer map, which stays null until some code assigns it.
 */
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Collections.Generic;

class LookupTable {
    internal static Dictionary<string, int> Map;
}
