// Stand-in for the native definition engine wrapper: OutputSolution, one parse solution with its score.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputSolution
    {
        private readonly int score;
        private readonly OutputSolutionRule rule;
        public OutputSolution(int score, OutputSolutionRule rule) { this.score = score; this.rule = rule; }
        public int Score() { return score; }
        public OutputSolutionRule Rule() { return rule; }
    }
}
