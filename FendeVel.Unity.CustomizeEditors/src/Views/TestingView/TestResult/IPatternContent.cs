/*
 * Declares a contract exposing a name template, a view key and a settable list of text runs, each
 * run paired with a WordRunStatus.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using System.Collections.Generic;
    using FendeVel.Unity.CustomizeEditors.Objects;
    using FendeVel.Unity.CustomizeEditors.PresentationModels;

    public interface IPatternContent
    {
        string NameTemplate { get;}
        IList<KeyValuePair<string, WordRunStatus>> RunsText { get; set; }
        string ViewKey { get; }
    }

    
    
}
