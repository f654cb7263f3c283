// Stand-in for the native definition engine wrapper: DefNodeLibSchemeMatch, a scheme match node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibSchemeMatch : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
        public bool GetCaseSensFlag() { return Read("CaseSens", false); }
        public void SetCaseSensFlag(bool flag) { Keep("CaseSens", flag); }
        public bool GetElementFlag() { return Read("Element", false); }
        public void SetElementFlag(bool flag) { Keep("Element", flag); }
        public void GetSensitivity(ref int min, ref int max) { min = Read("MinSensitivity", min); max = Read("MaxSensitivity", max); }
        public void SetSensitivity(int min, int max) { Keep("MinSensitivity", min); Keep("MaxSensitivity", max); }
        public bool GetPhonetxOffFlag() { return Read("PhonetxOff", false); }
        public void SetPhonetxOffFlag(bool off) { Keep("PhonetxOff", off); }
    }
}
