// Stand-in for the native definition engine wrapper: OutputSolution, one parse solution with its score.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputSolution
    {
        private readonly uint score;
        private readonly OutputSolutionRule rule;
        public OutputSolution(uint score, OutputSolutionRule rule) { this.score = score; this.rule = rule; }
        public uint Score() { return score; }
        public OutputSolutionRule Rule() { return rule; }
    }
}
