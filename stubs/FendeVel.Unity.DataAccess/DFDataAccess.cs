// Stand-in for the native data access layer's entry point (FendeVel.Unity.DataAccess.DFDataAccess).
namespace FendeVel.Unity.DataAccess
{
    public static class DFDataAccess
    {
        public static IDFDataSource GetDataSource() { return new DFDataSource(); }

        /// <summary>Puts a user and password for a DSN into the credential cache.</summary>
        public static void AddCredentials(string dsnName, string userId, string password, DataSourceTypes type)
        {
            using (var ds = new DFDataSource())
            {
                string cs = ds.GetConnectString(dsnName, type);
                cs = ConnectString.MergeCredentials(cs, userId, password);
                ds.UpdateCache(dsnName, type, cs);
            }
        }

        /// <summary>Kind of an ODBC SQL type (SQLColumns DATA_TYPE); NUMERIC/DECIMAL without decimals count as whole numbers.</summary>
        public static DFDataTypes GetTypeFromSQLType3(int sqlType, int length, int decimalDigits)
        {
            switch (sqlType)
            {
                case 4: case 5: case -5: case -6: return DFDataTypes.Integer;      // INTEGER, SMALLINT, BIGINT, TINYINT
                case 2: case 3: return decimalDigits > 0 ? DFDataTypes.Double : DFDataTypes.Integer; // NUMERIC, DECIMAL
                case 6: case 8: return DFDataTypes.Double;                         // FLOAT, DOUBLE
                case 7: return DFDataTypes.Float;                                  // REAL
                case 9: case 91: case 92: case 93: case 10: case 11: return DFDataTypes.DateTime;
                case -7: case 16: return DFDataTypes.Boolean;                      // BIT, BOOLEAN
                case -2: case -3: case -4: return DFDataTypes.Binary;
                default: return DFDataTypes.String;
            }
        }
    }
}
