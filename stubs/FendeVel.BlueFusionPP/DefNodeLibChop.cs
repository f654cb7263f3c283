// Stand-in for the native definition engine wrapper: DefNodeLibChop, a chop-table node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibChop : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
    }
}
