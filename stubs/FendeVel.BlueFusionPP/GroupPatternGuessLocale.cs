// Stand-in for the native definition engine wrapper: GroupPatternGuessLocale, a group of PatternGuessLocale nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupPatternGuessLocale : Group
    {

    }
}
