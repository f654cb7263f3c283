using System;

namespace FendeVel.Unity.Common.Views.FindPane2012
{
    /// <summary>
    /// The find pane's view: the text to find, and the find-next and close requests.
    /// </summary>
    public interface IFindPaneView
    {
        string SearchText { get; }

        event EventHandler FindNext;

        event EventHandler ClosePane;

        void FocusToInput();
    }
}
