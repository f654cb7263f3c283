/*
 * Teradata isolation and lock option value sets. Default is each enum's zero value.
 */
namespace DataConfig
{
    public enum TeraDataIsolationLevel { Default, ACCESS, READ, WRITE } // info,READ,WRITE
    public enum TeraDataLockType { Default, TABLE, VIEW } // info,VIEW,TABLE
}
