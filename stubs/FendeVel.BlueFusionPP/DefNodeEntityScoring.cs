// Stand-in for the native definition engine wrapper: DefNodeEntityScoring, the entity scoring node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeEntityScoring : DefNode
    {

    }
}
