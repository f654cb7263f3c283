// Stand-in for the native definition engine wrapper: DefNodeGuessLocaleScoring, the locale guess scoring node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeGuessLocaleScoring : DefNode
    {

    }
}
