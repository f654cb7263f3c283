// Stand-in for the native definition engine wrapper: DefNodeLibRegexTransform, a regex transform node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibRegexTransform : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
        public int GetLow() { return Read("MinSensitivity", 0); }
        public int GetHigh() { return Read("MaxSensitivity", 100); }
        public void Set(string library, int min, int max) { Keep("Library", library); Keep("MinSensitivity", min); Keep("MaxSensitivity", max); }
    }
}
