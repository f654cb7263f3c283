/*
 * Fits the shared file-list presenter to chop table files. Type returns the fixed key "ChopTable",
 * which the base uses for pm.FileType, the New icon and the creation event. TypeName supplies the
 * display name put into command texts and dialogs. The constructor sets the screen title, the
 * loading label and the plural name from resources, and GetHelpDoc names the help page.
 */
using System;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.Common.Commands;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.Common.Services;
using System.Windows;
using System.Windows.Threading;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.Common;
using FendeVel.Unity.QualityKnowledgeBases.Views.DefinitionListDialog;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.AbstractQKBFileListView;
using FendeVel.Framework.Logging;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.ChopTablesView
{
    /// <summary>
    /// Chop file list presenter.
    /// </summary>
    public class ChopTablesPresenter : AbstractQKBFileListPresenter
    {
        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="ChopTablesPresenter"/> class.
        /// </summary>
        /// <param name="locale">The locale.</param>
        /// <param name="svcLocale">The service locale.</param>
        /// <param name="commands">The commands.</param>
        /// <param name="container">The container.</param>
        /// <param name="aggregator">The aggregator.</param>
        /// <param name="svcIcons">The service icons.</param>
        /// <param name="svcQKBIcons">The service QKB icons.</param>
        /// <param name="svcMsg">The service MSG.</param>
        /// <param name="view">The view.</param>
        /// <param name="pm">The pm.</param>
        public ChopTablesPresenter(
            IQKBLocale locale, 
            IQKBLocaleService svcLocale, 
            ICommands commands, 
            IUnityContainer container, 
            IEventAggregator aggregator, 
            IIconService svcIcons, 
            IQKBIconService svcQKBIcons,
            IMessageBoxService svcMsg,
            IQKBFileListView view,
            QKBFileListPM pm)
            : base(locale, svcLocale, commands, container, aggregator, svcIcons, svcQKBIcons, svcMsg, view, pm)
        {
            // This runs after the base constructor has finished, so the base's indicPresenter
            // exists and its title can be set.
            Title = Resources.TitleChopTables;
            indicPresenter.Title = Resources.LoadingLabelChopTables;
            TypeNamePlural = Resources.ChopTablesPluralName;
        } 
        #endregion

        #region Prop and Var
        public override string Type
        {
            // A constant is needed because the base constructor reads Type before this class's
            // constructor body runs.
            get { return "ChopTable"; }
        }

        public override string TypeName
        {
            get { return Resources.QKBFileChopTableTypeName; }
        } 
        #endregion

        #region Override Methods
        protected override string GetHelpDoc()
        {
            // The help presenter opens this page with no help book set.
            return "DMCust_ChopTable_Nav.html";
        }
        #endregion
    }
}
