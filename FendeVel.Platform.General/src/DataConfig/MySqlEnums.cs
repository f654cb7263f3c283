/*
 * MySQL option value sets with no Default member. Unset fields read REPEATABLE_READ and CHAR.
 */
namespace DataConfig
{
    public enum MySqlDefaultTxnIsolation { REPEATABLE_READ, READ_UNCOMMITTED, READ_COMMITTED, SERIALIZABLE }
    public enum MySqlDescribeUTF8 { CHAR, CHARUTF8, WCHAR } // info, CHAR,CHARUTF8,WCHAR
}
