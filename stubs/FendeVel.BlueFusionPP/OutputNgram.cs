// Stand-in for the native definition engine wrapper: OutputNgram, an n-gram with its frequency and weight.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputNgram
    {
        public string Ngram = string.Empty;
        public uint Frequency;
        public int Weight;
    }
}
