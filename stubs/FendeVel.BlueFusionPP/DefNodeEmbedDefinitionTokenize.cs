// Stand-in for the native definition engine wrapper: DefNodeEmbedDefinitionTokenize, a node that tokenizes with an embedded definition.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeEmbedDefinitionTokenize : DefNode
    {
        public bool GetCanBeEmpty() { return Read("CanBeEmpty", true); }
        public System.Collections.Specialized.StringCollection AllDefinitions(bool extraction) { return Vault.Instance().DefinitionNames(); }
        public bool AllowExtractionAsTokenizeDefinition() { return true; }
        public bool GetAllowParsedInput() { return Read("AllowParsed", false); }
        public void SetAllowParsedInput(bool allow) { Keep("AllowParsed", allow); }
        public bool GetTokenizeDefinition(ref string definition) { definition = Read("Embedded", string.Empty); return Read("Extraction", false); }
        public void SetTokenizeDefinition(bool extraction, string definition, bool allowParsed) { Keep("Extraction", extraction); Keep("Embedded", definition); Keep("AllowParsed", allowParsed); }
    }
}
