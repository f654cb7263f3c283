/*
 * Connects a find pane view to whatever it searches. The view's find-next request runs the current
 * Searchable on the typed text, and its close request becomes a "Close" PropertyChanged for the
 * owner to act on.
 */
using System;
using System.ComponentModel;

namespace FendeVel.Unity.Common.Views.FindPane2012
{
    /// <summary>
    /// The find pane: the view's Find Next asks what it searches for the next match; Close is told as a "Close"
    /// property change.
    /// </summary>
    public class FindPanePresenter : IExtendableFindPanePresenter
    {
        private readonly IFindPaneView view;

        public FindPanePresenter(IFindPaneView view)
        {
            this.view = view;
            view.FindNext += OnFindNext;
            view.ClosePane += OnClose;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public object View { get { return view; } }

        public ISearchable Searchable { get; set; }

        public void FocusToInput()
        {
            view.FocusToInput();
        }

        private void OnFindNext(object sender, EventArgs e)
        {
            // Before Searchable is set, or after Dispose, find-next does nothing.
            if (Searchable != null)
            {
                Searchable.FindNext(view.SearchText);
            }
        }

        private void OnClose(object sender, EventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Close"));
            }
        }

        /// <summary>
        /// Unhooks from the view so it no longer calls into this presenter, and drops the
        /// searchable.
        /// </summary>
        public void Dispose()
        {
            view.FindNext -= OnFindNext;
            view.ClosePane -= OnClose;
            Searchable = null;
        }
    }
}
