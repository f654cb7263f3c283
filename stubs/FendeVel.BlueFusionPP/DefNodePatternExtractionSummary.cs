// Stand-in for the native definition engine wrapper: DefNodePatternExtractionSummary, the extraction summary node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodePatternExtractionSummary : DefNode
    {

    }
}
