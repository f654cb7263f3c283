using System.Windows;
using FendeVel.Unity.Common.Constants;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.TreeView;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Editor.VocabularyView
{
    /// <summary>
    /// Presenter class for the vocabulaty view.  Contains the main logic operations for the view.
    /// </summary>
    public class VocabularyPresenter : IVocabularyPresenter
    {
        /// <summary>
        /// View used for displaying the vocabulary file
        /// </summary>
        private IVocabularyView view;

        /// <summary>
        /// Creates an instance of the VocabularyPresenter
        /// </summary>
        /// <param name="view"></param>
        public VocabularyPresenter(IVocabularyView view)
        {
            this.view = view;
        }

        #region IQKBEntityPresenter Members

        public IEntity ActiveItem
        {
            set { }
        }

        #endregion

        #region IPresenter Members

        /// <summary>
        /// Header file.  Not used, but required
        /// </summary>
        public object Header
        {
            // Fixed header text, the same for every vocabulary file.
            get { return "Vocabulary"; }
        }

        /// <summary>
        /// View for the class
        /// </summary>
        public object View
        {
            get { return view; }
        }

        #endregion

    }
}
