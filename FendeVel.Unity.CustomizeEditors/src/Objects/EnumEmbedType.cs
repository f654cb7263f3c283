/*
 * Embed kinds. Each value carries a Description attribute holding its display text.
 */
using FendeVel.Unity.Common.Components;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public enum EnumEmbedType
    {
        [Description("None")]
        NONE,
        [Description("Parse")]
        PARSE,
        [Description("Extraction")]
        EXTRACTION
    }
}
