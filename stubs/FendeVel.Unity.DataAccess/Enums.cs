// Stand-in for the native data access layer's enums (FendeVel.Unity.DataAccess), written from their callers.
namespace FendeVel.Unity.DataAccess
{
    /// <summary>Kind of data source. ODBC and DFHUB have the values of FendeVel.Unity.Common.Objects.DatabaseConnectionDetailTypes.ODBC and DATAHUB.</summary>
    public enum DataSourceTypes
    {
        NONE = 0,
        ODBC = 1,
        DFHUB = 2,
        DFODBC = 3,
        DFTKTS = 4,
        DFJDBC = 5,
        File = 6,
        // Other names callers use; kept as values of their own so that ToString gives back the name.
        Odbc = 7,
        OleDB = 8,
        DFTK = 9,
        DSN = 10,
        DATAACCESS = 11,
        FEDERATION = 12
    }

    /// <summary>Result of DFDacCursor.Next. OK, CR_SUCCESS, NextOk, None and End are the names callers
    /// compare Next() with for "a row was read" (also CURSOR_NEXT_OK); EOF means no more rows.</summary>
    public enum CursorNextTypes
    {
        OK = 0,
        CR_SUCCESS = OK,
        NextOk = OK,
        None = OK,
        End = OK,
        CURSOR_NEXT_OK = OK,
        EOF = 1,
        ERROR = 2
    }

    public enum SavedConnectionTypes
    {
        CREDENTIALS = 0,
        CONNECTION = 1,
        Credentials = 2,
        ConnectionString = 3,
        dfIDB_CONNECTION = 4
    }

    public enum AlterConnectStringActions
    {
        ADD = 0,
        REMOVE = 1,
        REMOVECREDENTIALS = 2
    }

    /// <summary>Kind of a data access error: Unknown for a connection that failed, AUTHENTICATION for refused
    /// credentials, DatabaseException for an error the database reported.</summary>
    public enum DFErrorTypes
    {
        Unknown = 0,
        AUTHENTICATION = 1,
        DatabaseException = 2,
        NoData = 3,
        UserCancel = 4,
        LogonCanceled = 5
    }

    public enum DFDataTypes
    {
        String = 0,
        ColumnString = String,
        Integer = 1,
        ColumnInteger = Integer,
        Float = 2,
        Double = 3,
        ColumnNumeric = Double,
        DateTime = 4,
        ColumnDateTime = DateTime,
        Binary = 5,
        Boolean = 6,
        ColumnBoolean = Boolean,
        DF_UTF8_STRING_TYPE = String,
        DF_INTEGER_TYPE = Integer,
        DF_REAL_TYPE = Double,
        DF_DATE_TIME_TYPE = DateTime,
        DF_BOOL_TYPE = Boolean
    }

    [System.Flags]
    public enum ResolveFlags
    {
        NONE = 0,
        PROMPTCREDENTIAL = 1
    }

    /// <summary>SQLStatistics "Unique" argument.</summary>
    public enum StatisticsIndexTypes
    {
        Unique = 0,
        Index = 1
    }

    /// <summary>SQLStatistics "Reserved" argument (accuracy of cardinality and pages).</summary>
    public enum StatisticsSearchTypes
    {
        Quick = 0,
        Value = 1
    }
}
