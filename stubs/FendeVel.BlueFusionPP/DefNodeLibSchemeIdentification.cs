// Stand-in for the native definition engine wrapper: DefNodeLibSchemeIdentification, a scheme identification node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibSchemeIdentification : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
        public bool GetCaseSensFlag() { return Read("CaseSens", false); }
        public void SetCaseSensFlag(bool flag) { Keep("CaseSens", flag); }
        public bool GetElementFlag() { return Read("Element", false); }
        public void SetElementFlag(bool flag) { Keep("Element", flag); }
        public AbbrevDescDictionary AllIdentities() { return Vault.Instance().CategoriesOf(Read("Library", string.Empty)); }
        public string GetIdentity() { return Read("Identity", string.Empty); }
        public void SetIdentity(string identity) { Keep("Identity", identity); }
    }
}
