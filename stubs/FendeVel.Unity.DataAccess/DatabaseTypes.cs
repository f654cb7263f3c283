// Stand-in for the data access layer's DBMS kind, returned by DFConnection.GetDBMSType and kept by the
// studio's connection objects. It lives here, under the namespace its callers name, because the data
// access layer is the lowest assembly that uses it.
namespace FendeVel.Unity.Common.Objects
{
    public enum DatabaseTypes
    {
        UNKNOWN = 0,
        Unknown = UNKNOWN,
        ORACLE,
        SQLSERVER,
        DB2,
        MYSQL,
        POSTGRESQL,
        TERADATA,
        SQLITE,
        ACCESS,
        SYBASE,
        INFORMIX,
        NETEZZA
    }
}
