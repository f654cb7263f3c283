/*
 * General connection and driver option value sets. BaseCompress, YesNo and BaseLockTable have no
 * Default member, so an unset field reads YES or SHARE.
 */
namespace DataConfig
{
    public enum BaseAccess { Default, READONLY, TEMP }
    public enum BaseCompress { YES, NO, BINARY }
    public enum YesNo   { YES, NO }
    public enum BaseLockTable { SHARE, EXCLUSIVE }
    public enum DriverTrace  { Default, API, SQL, DRIVER, ALL }
    public enum DriverTraceOptions { Default, APPEND, THREADSTAMP, TIMESTAMP }
    public enum LockType { Default, TABLE, VIEW }
}
