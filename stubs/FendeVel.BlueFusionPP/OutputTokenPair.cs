// Stand-in for the native definition engine wrapper: OutputTokenPair, a token and the text mapped to it.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputTokenPair
    {
        public string Token = string.Empty, Substring = string.Empty;
    }
}
