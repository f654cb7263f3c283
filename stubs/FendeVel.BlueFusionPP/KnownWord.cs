// Stand-in for the native definition engine wrapper: KnownWord, one word of a known-word test and its transform.
namespace FendeVel.BlueFusionPP
{
    public partial class KnownWord
    {
        public string Word;
        public string Transform;
        public bool Found;
    }
}
