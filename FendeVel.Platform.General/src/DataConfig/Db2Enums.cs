/*
 * Value sets for DB2 connection options. Default is the first member, so it is what an unassigned
 * field holds.
 */
namespace DataConfig
{
    public enum Db2LockType { Default, ROW, TABLE }
    public enum Db2IndexingMode { Default, AUTOSELECT, REBUILD, INCREMENTAL, DEFERRED } // info,SYSTEM DEFAULT (AUTOSELECT),AUTOSELECT,REBUILD,INCREMENTAL,DEFERRED
    public enum Db2IsolationLevel { Default, RR, RS, CS, UR } // info,UR
}
