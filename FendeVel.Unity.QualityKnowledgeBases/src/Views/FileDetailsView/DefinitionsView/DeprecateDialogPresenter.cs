using System.Collections.Generic;
using FendeVel.Framework;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using System.Windows;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.DefinitionsView
{
    /// <summary>
    /// Presenter class for define a dialog for deprecating definitions
    /// </summary>
    public class DeprecateDialogPresenter : AbstractDialogPresenter
    {
        /// <summary>
        /// Holds the combo box selection through the SelectedItem binding; the setter only stores a
        /// changed value and does not raise a change notice.
        /// </summary>
        private string selectedDefinitions;
        private IQKBDefinition defintion;

        /// <summary>
        /// Gets or sets the selected Definitions.
        /// </summary>
        /// <value>The selected Definitions.</value>
        public string SelectedDefinitions
        {
            get { return selectedDefinitions; }
            set
            {
                if (selectedDefinitions != value)
                {
                    selectedDefinitions = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the definitions.
        /// </summary>
        /// <value>The definitions.</value>
        public IList<string> Definitions { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeprecateDialogPresenter"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="view">The view.</param>
        public DeprecateDialogPresenter(IUnityContainer container, DeprecateDialogView view)
            : base(container)
        {
            // The presenter is the view's data context, so the combo box binds to Definitions and
            // SelectedDefinitions here.
            view.DataContext = this;
            this.Content = view;
            Title = Resources.DialogDeprecateTitle;
            HelpBook = HelpBooks.NotSet;
            // The help page is given by file name; no help book is set.
            HelpFile = "DMCust_Cust_DeprecUsage.html";
        }
    }
}
