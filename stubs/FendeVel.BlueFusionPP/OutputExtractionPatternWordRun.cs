// Stand-in for the native definition engine wrapper: OutputExtractionPatternWordRun, a run of words an extraction looked at.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputExtractionPatternWordRun
    {
        public uint startIndex, endIndex;
        public OutputExtractionPatternWordRunStatus status;
    }
}
