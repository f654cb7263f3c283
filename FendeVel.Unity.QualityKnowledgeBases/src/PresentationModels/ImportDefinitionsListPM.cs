/*
 * Builds the list of definitions shown for an import project. LoadData runs LoadDefinitions, which
 * creates an ImportDefPM for each explicitly selected item and then one for each implicit
 * dependency of those items, and keeps everything in allDefinitions. From that set it derives the
 * locale list, resets both filters to their first entries and sorts Items. Whenever CurrentLocale
 * or CurrentDefType changes, UpdateViewPM rebuilds Items from allDefinitions and treats entry 0 of
 * Locales and of DefTypes as matching everything. runJobThread cancellation is checked before and
 * during the loops.
 */
using FendeVel.QKBDIME;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Converters;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
    public class ImportDefinitionsListPM : ListPM
    {
        #region Fields
        /// <summary>
        /// Unfiltered set that UpdateViewPM filters. It starts as an empty list so it can be
        /// enumerated before loading.
        /// </summary>
        private IList<ImportDefPM> allDefinitions;
        private string currentLocale;
        private QKBDefinitionTypes currentDefType;
        private DefTypeToQKBDIMETypeConverters _typeConverter = new DefTypeToQKBDIMETypeConverters();
        #endregion

        #region Constructor & Destructor
        public ImportDefinitionsListPM(IQKBIconService svcIcon, IUnityContainer container, IEventAggregator aggregator, IQKBLocaleService svcLocale)
            : base(container, svcIcon, aggregator, svcLocale)
        {
            // UpdateViewPM treats DefTypes[0] as "no type filter", so the first entry of this list
            // matters.
            DefTypes = DefinitionsListPM.PopulateDefinitionTypes();
            this.allDefinitions = new List<ImportDefPM>();
            this.isLoading = true;
        }
        #endregion

        #region Public Properties

        /// <summary>Import project.</summary>
        public ImportProject Project { get; set; }
        
        /// <summary>List of locales</summary>
        public IList<string> Locales { get; protected set; }

        /// <summary>Current selected locale</summary>
        public string CurrentLocale
        {
            get { return currentLocale; }
            set
            {
                // Assigning the same value does nothing, so no filtering pass and no notifications
                // happen.
                if (currentLocale == value) return;
                
                currentLocale = value;
                FirePropertyChanged("CurrentLocale");

                this.UpdateViewPM();
            }
        }

        /// <summary>List of Definition Types.</summary>
        public IList<QKBDefinitionTypes> DefTypes { get; protected set; }

        /// <summary>Current Definition Type.</summary>
        public QKBDefinitionTypes CurrentDefType
        {
            get
            {
                return this.currentDefType;
            }
            set
            {
                if (this.currentDefType != value)
                {
                    this.currentDefType = value;

                    this.FirePropertyChanged("CurrentType");

                    this.UpdateViewPM();
                }
            }
        }

        /// <summary>Count of displayed items.</summary>
        public int Count
        {
            get
            {
                int count = 0;

                if (this.Items != null)
                {
                    count = this.Items.Count;
                }

                return count;
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>Generates presentation models for defintiions based on business models and populates Items.</summary>
        private void LoadDefinitions()
        {
            // If cancellation is already pending, allDefinitions, Locales and Items are left as
            // they were.
            if (this.runJobThread.CancellationPending)
            {
                return;
            }

            IList<ImportDefPM> definitions = new List<ImportDefPM>();
            // We know these are explicitly selected
            foreach (ItemSpec item in Project.ListExplicit())
            {
                if (this.runJobThread.CancellationPending)
                {
                    // Cancelling part-way empties allDefinitions but leaves Locales and Items
                    // untouched.
                    this.allDefinitions = new List<ImportDefPM>();
                    return;
                }

                // Explicit items are added first, so an implicit dependency equal to one of them
                // is skipped below and the entry keeps ExplicitlySelected true.
                definitions.Add(CreatePM(item, true));
            }

            // Iterate over all of the explicitly selected items, get their implicit dependencies
            foreach (ItemSpec item in Project.ListExplicit())
            {
                if (this.runJobThread.CancellationPending)
                {
                    this.allDefinitions = new List<ImportDefPM>();
                    return;
                }
                // implicit dependencies are dependencies that aren't explicitly selected
                foreach (ItemSpec dependency in Project.ListImplicit(item))
                {
                    ImportDefPM dependencyPM = CreatePM(dependency, false);
                    // Contains uses ImportDefPM.Equals, which compares DefType, Name and Locale
                    // but not ExplicitlySelected. A dependency shared by several explicit items
                    // therefore appears only once.
                    if (!definitions.Contains(dependencyPM))
                    {
                        definitions.Add(dependencyPM);
                    }
                }
            }

            this.allDefinitions = definitions;

            // Iterate all definitions to create the locale list
            IList<string> possibleLocales = (from item in this.allDefinitions
                                             orderby item.Locale
                                             select item.Locale).Distinct().ToList();
            if (possibleLocales == null)
                possibleLocales = new List<string>();
            // "(all locales)" is inserted after sorting so it stays at index 0, which UpdateViewPM
            // reads as "no locale filter". Locales en-US, fr-FR, en-US become ["(all locales)",
            // "en-US", "fr-FR"].
            possibleLocales.Insert(0, "(all locales)");
            Locales = possibleLocales;
            // If this value differs from the current one, the setter runs UpdateViewPM against the
            // new allDefinitions before Items is replaced below.
            CurrentLocale = Locales[0];

            CurrentDefType = DefTypes[0];

            // With both filters at index 0, Items holds every definition, ordered by name, type
            // name, locale and reason. The lists UpdateViewPM builds later keep allDefinitions
            // order instead, with explicit items first.
            Items = (from n in this.allDefinitions
                     orderby n.Name, n.DefType.ToString(), n.Locale, n.ExplicitlySelectedReason
                     select n).ToList();
        }

        /// <summary>
        /// Maps an ItemSpec to a presentation model, converting the DIME item type to a
        /// QKBDefinitionTypes value.
        /// </summary>
        private ImportDefPM CreatePM(ItemSpec item, bool isExplicit)
        {
            return new ImportDefPM()
            {
                Name = item.Name(),
                Locale = item.LocaleDesc(),
                DefType = _typeConverter.ConvertFromDIMEType(item.Type()),
                ExplicitlySelected = isExplicit
            };
        }
        #endregion

        #region Public Methods

        /// <summary>Get data from model and populate Items and dropdowns.</summary>
        protected override void LoadData()
        {
            this.LoadDefinitions();
        }

        /// <summary>
        /// Keeps an item when each filter either sits at index 0 or equals the item's value. For
        /// example, locale "fr-FR" with DefTypes[0] keeps every fr-FR definition of any type. It
        /// then raises change notifications for all bound properties, including Count, which is
        /// derived from Items.
        /// </summary>
        protected override void UpdateViewPM()
        {
            IList<ImportDefPM> filteredItems = new List<ImportDefPM>();

            foreach (ImportDefPM item in this.allDefinitions)
            {
                if ((CurrentLocale == this.Locales[0] || item.Locale == CurrentLocale)
                        && (this.CurrentDefType == this.DefTypes[0] || item.DefType == this.CurrentDefType))
                {
                    filteredItems.Add(item);
                }
            }
            Items = filteredItems.ToList();
            FirePropertyChanged("Locales");
            FirePropertyChanged("CurrentLocale");
            FirePropertyChanged("Count");
            FirePropertyChanged("DefTypes");
            FirePropertyChanged("CurrentDefType");
            FirePropertyChanged("Items");
        }
        #endregion
    }
}
