// Stand-in for the .qar package engine: ItemType, the kind of a definition in a package.
namespace FendeVel.QKBDIME.Item
{
    public enum ItemType
    {
        Unspecified,
        Case,
        Gender,
        Extract,
        Identify,
        Match,
        Parse,
        PatternAnalysis,
        Standardize,
        LanguageGuess,
        LocaleGuess
    }
}
