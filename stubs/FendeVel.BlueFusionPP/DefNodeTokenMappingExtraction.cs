// Stand-in for the native definition engine wrapper: DefNodeTokenMappingExtraction, the extraction token mapping node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeTokenMappingExtraction : DefNode
    {
        public string GetDefaultToken() { return Read("DefaultToken", string.Empty); }
        public void SetDefaultToken(string token) { Keep("DefaultToken", token); }
        public string GetSeparator() { return Read("Separator", " "); }
        public void SetSeparator(string separator) { Keep("Separator", separator); }
    }
}
