// Stand-in for the native definition engine wrapper: DefNodeMatchEncoding, the match encoding node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeMatchEncoding : DefNode
    {

    }
}
