// Stand-in for the native definition engine wrapper: SpellerPreset, the speller fuzziness presets.
namespace FendeVel.BlueFusionPP
{
    public enum SpellerPreset
    {
        Strictest = 0,
        Strict,
        Moderate,
        Loose,
        Loosest,
        SPELLER_PRESET_CUSTOM
    }
}
