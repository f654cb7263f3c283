using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.TreeView;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Editor.RegexLibraryView
{
    /// <summary>
    /// Presenter class for the regular expression library view.  Contains the main logic operations for the view.
    /// </summary>
    public class RegexLibraryPresenter : IRegexLibraryPresenter
    {
        /// <summary>
        /// View used for displaying the regular expression library file
        /// </summary>
        private IRegexLibraryView view;

            
        /// <summary>
        /// Creates an instance of the RegexLibraryPresenter
        /// </summary>
        /// <param name="view"></param>
        public RegexLibraryPresenter(IRegexLibraryView view)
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
            // Fixed header text, the same for every regular expression library file.
            get { return "Regular Expression Library"; }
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
