// Stand-in for the native definition engine wrapper: GroupLibRegexGuess, a group of LibRegexGuess nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibRegexGuess : Group
    {

    }
}
