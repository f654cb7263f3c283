/*
 * ODBC cursor, lock and isolation option value sets. Each starts with Default, which is the zero
 * value.
 */
namespace DataConfig
{
    public enum OdbcCursorTypes { Default, DYNAMIC, KEYSET_DRIVEN, FORWARD_ONLY, STATIC  } // info,KEYSET DRIVEN,DYNAMIC,FORWARD ONLY,STATIC
    public enum OdbcLockType { Default, ROW, PAGE, TABLE, NOLOCK, VIEW } // info,VIEW,ROW,PAGE,TABLE,NOLOCK
    public enum IsolationLevel { Default, ACCESS, READ, WRITE } // info,WRITE
}
