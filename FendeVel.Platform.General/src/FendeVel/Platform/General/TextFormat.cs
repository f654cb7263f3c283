/*
 * Text transformation options as bit flags so several can be combined. For example, UpperCase |
 * RemoveUnderScore is 1 + 16 = 17.
 */
using System;

namespace FendeVel.Platform.General
{
    [Flags]
    public enum TextFormat
    {
        None = 0,
        UpperCase = 1 << 0,
        LowerCase = 1 << 1,
        ProperCase = 1 << 2,
        RemoveWhiteSpace = 1 << 3,
        RemoveUnderScore = 1 << 4,
        AddWhiteSpace = 1 << 5
    }
}
