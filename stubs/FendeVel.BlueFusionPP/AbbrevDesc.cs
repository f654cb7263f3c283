// Stand-in for the native definition engine wrapper: AbbrevDesc, a category abbreviation with its descriptions.
namespace FendeVel.BlueFusionPP
{
    public partial class AbbrevDesc
    {
        public AbbrevDesc(string abbreviation, string description, string longFormat) { Abbreviation = abbreviation; Description = description; LongFormat = longFormat; }
        public string Abbreviation { get; private set; }
        public string Description { get; private set; }
        public string LongFormat { get; private set; }
    }
}
