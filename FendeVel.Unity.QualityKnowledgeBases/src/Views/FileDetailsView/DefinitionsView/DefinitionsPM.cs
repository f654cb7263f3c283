using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Framework;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.Common.Events;
using Microsoft.Practices.Composite.Regions;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog;
using FendeVel.Unity.Common;
using System.Windows;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Framework.Logging;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.DefinitionsView
{
    /// <summary>
    /// Definition listing.
    /// </summary>
    public class DefinitionsPM : DefinitionsListPM
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefinitionsPM"/> class.
        /// </summary>
        /// <param name="svcIcon">The service icon.</param>
        /// <param name="container">The container.</param>
        /// <param name="aggregator">The aggregator.</param>
        /// <param name="svcLocale">The service locale.</param>
        /// <param name="locale">The locale.</param>
        public DefinitionsPM(IQKBIconService svcIcon, IUnityContainer container, IEventAggregator aggregator,
            IQKBLocaleService svcLocale, IQKBLocale locale) : base(svcIcon, container, aggregator, svcLocale) 
        {
            // Stored for the base list; the base constructor does not receive it.
            this.locale = locale;
        }

        /// <summary>
        /// Presets the current data type and definition type filters. It only assigns fields and
        /// raises nothing, so call it before the list loads.
        /// </summary>
        internal void InitSelection(IQKBDataType datatype, QKBDefinitionTypes defType)
        {
            this.currentDataType = datatype;
            this.currentType = defType;
        }
    }
}
