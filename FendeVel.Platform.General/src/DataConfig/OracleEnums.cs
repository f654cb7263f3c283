/*
 * Oracle lock, load, isolation and encoding option value sets. Each starts with Default, so an
 * unassigned option field reads Default rather than a concrete setting.
 */
namespace DataConfig
{
    public enum OracleLockType { Default, NOLOCK, ROW, TABLE } // info,NOLOCK,ROW,TABLE
    public enum OracleLoadMethod { Default, INSERT, DBMS, APPEND, REPLACE, TRUNCATE } // info,INSERT,DBMS,APPEND,REPLACE,TRUNCATE
    public enum OracleIsolationLevel { Default, READCOMMITTED, SERIALIZABLE } // info,READCOMMITTED,SERIALIZABLE
    public enum OracleEncoding { Default, UNICODE } // info,ASCII (default),UNICODE
}
