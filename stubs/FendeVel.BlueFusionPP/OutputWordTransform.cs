// Stand-in for the native definition engine wrapper: OutputWordTransform, a word and what a node made of it.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputWordTransform
    {
        public string Word = string.Empty, Transform = string.Empty;
        public bool WordChanged;
    }
}
