/*
 * Adapts the shared QKB file list presenter to scheme files. Every constructor argument goes to
 * the base class as is, and then the title, the loading caption and the plural type name are set
 * from resources. The overrides provide a constant type key, a localized type name and a help page
 * name, and the class keeps no other state.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.AbstractQKBFileListView;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.SchemesView
{
    public class SchemesDetailsPresenter : AbstractQKBFileListPresenter
    {
        #region Constructors

        public SchemesDetailsPresenter(IQKBLocale locale,
            IQKBLocaleService svcLocale, ICommands commands,
            IUnityContainer container, IEventAggregator aggregator, 
            IIconService svcIcons, IQKBIconService svcQKBIcons, IMessageBoxService svcMsg,
            IQKBFileListView view, QKBFileListPM pm)
            : base(locale, svcLocale, commands, container, aggregator, svcIcons, svcQKBIcons, svcMsg, view, pm)
        {
            // Because the base constructor has already completed, the inherited indicPresenter
            // exists and can receive the scheme loading caption.
            Title = Properties.Resources.TitleSchemes;
            indicPresenter.Title = Properties.Resources.LoadingLabelSchemes;

            TypeNamePlural = Properties.Resources.SchemeLibraryPluralName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This is a culture-independent key, while the readable name comes from
        /// QKBFileSchemeTypeName.
        /// </summary>
        public override string Type => "Scheme";

        public override string TypeName => Properties.Resources.QKBFileSchemeTypeName;

        #endregion

        protected override string GetHelpDoc()
        {
            // This plain file name identifies the help page that the base class opens for this
            // view.
            return "DMCust_Scheme_Nav.html";
        }
    }
}
