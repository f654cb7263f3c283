// Stand-in for the native definition engine wrapper: OutputExtractionPatternWordRunStatus, what became of a run of words in an extraction.
namespace FendeVel.BlueFusionPP
{
    public enum OutputExtractionPatternWordRunStatus
    {
        UAREA_WORD_RUN_UNCONSIDERED = 0,
        UAREA_WORD_RUN_INDETERMINED,
        UAREA_WORD_RUN_DISCARDED,
        UAREA_WORD_RUN_EXTRACTED
    }
}
