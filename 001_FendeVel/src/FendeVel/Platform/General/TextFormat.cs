using System;

namespace FendeVel.Platform.General
{
    /// <summary>
    /// Values are single bits so they can be combined; for example UpperCase | RemoveWhiteSpace =
    /// 9.
    /// </summary>
    [Flags]
    public enum TextFormat
    {
        None = 0,
        UpperCase = (int)1 << 0,
        LowerCase = (int)1 << 1,
        ProperCase = (int)1 << 2,
        RemoveWhiteSpace = (int)1 << 3,
        RemoveUnderScore = (int)1 << 4,
        AddWhiteSpace = (int)1 << 5
    }
}
