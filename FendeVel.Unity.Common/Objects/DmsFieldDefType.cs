namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// Type of a field of a real-time data service table.
    /// </summary>
    public enum DmsFieldDefType
    {
        UNKNOWN,
        CHAR,
        INT,
        DOUBLE,
        DATETIME,
        BYTEARRAY
    }
}
