namespace FendeVel.Unity.Common.Views.FindPane2012
{
    /// <summary>
    /// What a find pane searches: finds the next item holding the text and selects it.
    /// </summary>
    public interface ISearchable
    {
        /// <summary>Selects the next item after the selected one (wrapping round) that holds the text; false when none does.</summary>
        bool FindNext(string text);
    }
}
