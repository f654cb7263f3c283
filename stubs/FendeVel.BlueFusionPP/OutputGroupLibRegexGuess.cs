// Stand-in for the native definition engine wrapper: OutputGroupLibRegexGuess, the regex score of the input.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputGroupLibRegexGuess : Output
    {
        public int GetRawScore() { return 0; }
    }
}
