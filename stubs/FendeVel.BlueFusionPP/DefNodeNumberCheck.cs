// Stand-in for the native definition engine wrapper: DefNodeNumberCheck, the number check node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeNumberCheck : DefNode
    {

    }
}
