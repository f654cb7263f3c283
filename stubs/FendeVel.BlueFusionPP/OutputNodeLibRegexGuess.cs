// Stand-in for the native definition engine wrapper: OutputNodeLibRegexGuess, the matches of one regex guess.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeLibRegexGuess : Output
    {
        public string GetInput() { return input; }
        public int GetCount() { return 0; }
        public double GetScore() { return 0; }
    }
}
