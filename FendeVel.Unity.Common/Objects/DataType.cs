/*
 * Column value kinds, numbered 0 to 8 by their order, so reordering members changes their numeric
 * values.
 */
namespace FendeVel.Unity.Common.Objects
{
    /// <summary>Kind of a column's values.</summary>
    public enum DataType
    {
        String,
        Integer,
        Numeric,
        DateTime,
        Bool,
        Char,
        DT_UTF,
        AllDataType,
        DT_UTF8String
    }
}
