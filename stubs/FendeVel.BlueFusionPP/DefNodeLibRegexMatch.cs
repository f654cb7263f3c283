// Stand-in for the native definition engine wrapper: DefNodeLibRegexMatch, a regex match node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibRegexMatch : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
        public void GetSensitivity(ref int min, ref int max) { min = Read("MinSensitivity", min); max = Read("MaxSensitivity", max); }
        public void Set(string library, int min, int max) { Keep("Library", library); Keep("MinSensitivity", min); Keep("MaxSensitivity", max); }
    }
}
