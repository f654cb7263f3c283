// Stand-in for the native definition engine wrapper: OutputSchemeWordTransform, a word a scheme changed.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputSchemeWordTransform
    {
        public string Input = string.Empty, Word = string.Empty, Scheme = string.Empty, Token = string.Empty;
        public uint StartIndex, EndIndex;
        public bool TokenChanged;
    }
}
