/*
 * Status values for a word run, numbered explicitly from 0 to 3.
 */
namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public enum WordRunStatus
    {
        WORD_RUN_NOT_USED = 0,
        WORD_RUN_NOT_CONSIDERED = 1,
        WORD_RUN_CONSIDERED = 2,
        WORD_RUN_DISCARDED = 3
    }
}
