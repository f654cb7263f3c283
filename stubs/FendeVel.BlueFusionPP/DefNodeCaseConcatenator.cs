// Stand-in for the native definition engine wrapper: DefNodeCaseConcatenator, a node joining cased tokens.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeCaseConcatenator : DefNode
    {

    }
}
