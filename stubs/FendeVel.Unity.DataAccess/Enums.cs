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
        OleDB = 8
    }

    /// <summary>Result of DFDacCursor.Next. OK, CR_SUCCESS, NextOk, None and End are the names callers
    /// compare Next() with for "a row was read"; EOF means no more rows.</summary>
    public enum CursorNextTypes
    {
        OK = 0,
        CR_SUCCESS = OK,
        NextOk = OK,
        None = OK,
        End = OK,
        EOF = 1,
        ERROR = 2
    }

    public enum SavedConnectionTypes
    {
        CREDENTIALS = 0,
        CONNECTION = 1
    }

    public enum AlterConnectStringActions
    {
        ADD = 0,
        REMOVE = 1,
        REMOVECREDENTIALS = 2
    }

    public enum DFErrorTypes
    {
        GENERAL = 0,
        AUTHENTICATION = 1,
        CONNECTION = 2,
        NODATA = 3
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
        ColumnBoolean = Boolean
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
