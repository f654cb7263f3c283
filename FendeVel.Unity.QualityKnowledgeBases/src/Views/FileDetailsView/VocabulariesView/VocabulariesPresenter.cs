/*
 * Configures the vocabulary-library list view. The constructor passes every dependency unchanged
 * to the file-list base presenter, then replaces the tab title, the progress-indicator caption and
 * the plural type name. The overrides supply a fixed find-pane key, a display type name and a help
 * page name.
 */
using System;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.ProgressIndicatorView;
using FendeVel.Unity.Common.Views.FindPane2012;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Views.RenameQKBEntityDlg;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.AbstractQKBFileListView;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Framework.Logging;
using FendeVel.Framework.Commands;

using VisInput = System.Windows.Input;
using System.Windows;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.VocabulariesView
{
    public class VocabulariesPresenter : AbstractQKBFileListView.AbstractQKBFileListPresenter
    {
        #region Constructors (1)

        public VocabulariesPresenter(
            IQKBLocale locale, IQKBLocaleService svcLocale, ICommands commands,
            IUnityContainer container, IEventAggregator aggregator,
            IIconService svcIcons, IQKBIconService svcQKBIcons, IMessageBoxService svcMsg, 
            IQKBFileListView view, QKBFileListPM pm)
            : base(locale, svcLocale, commands, container, aggregator, svcIcons, svcQKBIcons, svcMsg, view, pm)
        {
            // These are set after the base constructor has run, so they replace any values the
            // base chain assigned. The plural name fills the prompts shown when several items are
            // opened or deleted.
            Title = Properties.Resources.TitleVocabularyLibs;
            indicPresenter.Title = Properties.Resources.LoadingLabelVocabularyLibs;
            TypeNamePlural = Properties.Resources.VocabularyLibraryPluralName;
        }

        #endregion Constructors

        #region Properties (2)

        /// <summary>
        /// Gets the type of the detail view.  This is used to key the find pane.
        /// </summary>
        public override string Type
        {
            // Because the key is a constant, every vocabulary view instance shares one
            // shown-or-hidden find pane flag, and the flag persists across instances because the
            // flag table is static.
            get { return "Vocab"; }
        }

        public override string TypeName
        {
            // Unlike Type, this name comes from localized resources, so it can differ between
            // cultures while the find-pane key stays fixed.
            get { return Properties.Resources.QKBFileVocabTypeName; }
        }

        #endregion Properties
        
        /// <summary>
        /// Gets the help doc
        /// </summary>
        /// <returns>return the help doc file name</returns>
        protected override string GetHelpDoc()
        {
            return "DMCust_VocabLib_Nav.html";
        }
    }
}
