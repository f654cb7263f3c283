/*
 * Extends the definitions list model for export. It lists definitions from one country locale or
 * from all of them, wraps each in an AvailExportDefPM, and lets callers hide entries by name, type
 * and locale ISO name. The constructor flattens the locale tree into CountryLocales and picks a
 * starting locale. Changing CurrentLocale refreshes the lists, and the overridden LoadDatatypes,
 * LoadDefintions and UpdateViewPM build data types, definitions and the exposed collection for
 * every selected locale. Hidden entries are DefSpec keys in a set that outlives each rebuild and
 * is applied to every new exposed collection.
 */
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
    public class ExportDefinitionsListPM : DefinitionsListPM
    {
        /// <summary>
        /// Keys of the entries to mark hidden; refreshes leave this set alone, and only the Hide,
        /// Unhide and Clear methods change it.
        /// </summary>
        private HashSet<DefSpec> hidden;

        private IList<IQKBLocale> countryLocales;
        public IQKBLocale CurrentLocale
        {
            get
            {
                return locale;
            }
            set
            {
                if (locale != value)
                {
                    locale = value;
                    // Refresh runs only when the value actually changes.
                    Refresh();
                }
            }
        }


        public IList<IQKBLocale> CountryLocales
        {
            get { return countryLocales; }
            // Also announces CurrentLocale, because the list it is chosen from has been replaced.
            private set
            {
                countryLocales = value;
                FirePropertyChanged("CountryLocales");
                FirePropertyChanged("CurrentLocale");
            }
        }

        public ObservableCollection<AvailExportDefPM> ExposedDefinitions
        {
            get;
            private set;
        }

        public ExportDefinitionsListPM(IQKBIconService svcIcon, IUnityContainer container, IEventAggregator aggregator, IQKBLocaleService svcLocale)
            : base(svcIcon, container, aggregator, svcLocale)
        {
            this.ExposedDefinitions = new ObservableCollection<AvailExportDefPM>();
            this.hidden = new HashSet<DefSpec>();

            countryLocales = new List<IQKBLocale>();

            List<IQKBLocale> items = new List<IQKBLocale>();
            IList<IQKBLocale> locales = svcLocale.LoadLocales();
            // Adds each node of every tree, parent first, and then sorts the whole list by name.
            foreach (IQKBLocale loc in locales)
            {
                RecurseGetCountryLocales(items, loc);
            }

            items = items.OrderBy(loc => loc.Name).ToList();
            this.CountryLocales = items;

            // The locale field is set directly, so no Refresh runs here. If the container cannot
            // resolve a locale, the first country locale is used, or null when there are none.
            try
            {
                locale = this.container.Resolve<IQKBLocale>();
            }
            catch (Exception)
            {
                locale = this.CountryLocales != null && this.CountryLocales.Count > 0 ? CountryLocales[0] : null;
            }
             
        }
         
        public void HideDefinition(string name, QKBDefinitionTypes type, string iso)
        {
            this.hidden.Add(new DefSpec(name, type, iso));
        }

        public void HideDefinition(AvailExportDefPM def)
        {
            this.hidden.Add(new DefSpec(def));
        }

        /// <summary>
        /// This works because DefSpec compares by value, so a new key built from the same entry
        /// removes the stored one.
        /// </summary>
        public void UnhideDefinition(AvailExportDefPM def)
        {
            this.hidden.Remove(new DefSpec(def));
        }

        public void ClearHidden()
        {
            this.hidden.Clear();
        }

        private IList<IQKBLocale> SelectedLocales
        {
            get
            {
                List<IQKBLocale> items = new List<IQKBLocale>();
                // AllLocales expands to every country locale, minus the AllLocales entry itself if
                // the list holds it.
                if (locale == QKBLocale.AllLocales)
                {
                    items.AddRange(this.CountryLocales);
                    items.Remove(QKBLocale.AllLocales);
                }
                else
                {
                    items.Add(locale);
                }

                return items;
            }
        }


        protected override void LoadDatatypes()
        {
            if (!this.isCanceld)
            {
                List<IQKBDataType> items = new List<IQKBDataType>();
                foreach (IQKBLocale loc in SelectedLocales)
                {
                    items.AddRange(svcLocale.GetDataTypes(loc, true));
                }

                this.DataTypes = items;

                // The AllDataType entry sits at index 0, which is the fallback selection below.
                this.DataTypes.Insert(0, QKBDataType.AllDataType);

                IQKBDataType selectedType = null;
                if (this.currentDataType != null && this.currentDataType != QKBDataType.AllDataType)
                {
                    // Keeps the previous selection by matching data type name and locale name,
                    // because the new list holds different instances.
                    selectedType = this.DataTypes.FirstOrDefault(item => item.Name == this.currentDataType.Name && item.Locale != null && this.currentDataType.Locale.Name.Equals(item.Locale.Name));
                }

                this.CurrentDataType = selectedType != null ? selectedType : this.DataTypes[0];

            }
        }

        protected override void LoadDefintions()
        {
            if (!isCanceld)
            {
                tempDefList.Clear();
                foreach (IQKBLocale loc in SelectedLocales)
                {
                    IList<IQKBDefinition> defList = CurrentDataType == QKBDataType.AllDataType ? svcLocale.GetDefinitions(loc, CurrentType, true) : svcLocale.GetDefinitions(loc, CurrentDataType, CurrentType, true);
                    if (defList != null)
                    {
                        foreach (IQKBDefinition item in defList)
                        {
                            DefinitionItemPM itemPM = new DefinitionItemPM(svcIcon, item);
                            // A definition reached through more than one selected locale is added
                            // once; object.Equals uses the model's Equals, which for Definition
                            // compares IDs.
                            if (itemPM != null && tempDefList.FirstOrDefault(n => object.Equals(n.Model, itemPM.Model)) == null)
                            {
                                this.tempDefList.Add(itemPM);
                            }
                        }
                    }
                }

                // Sort order: name, then definition type, data type name and locale name.
                this.tempDefList = this.tempDefList.OrderBy(n => n.Name).ThenBy(n => n.DefType.ToString()).ThenBy(n => n.DataTypeName).ThenBy(n => n.Locale.Name).ToList();

                UpdateDefinitionInfo(this.tempDefList);
            }
        }

        protected override void UpdateViewPM()
        {
            base.UpdateViewPM();
            
            // A new collection is built and swapped in, so the ExposedDefinitions notification is
            // what tells views to pick up the new set.
            ObservableCollection<AvailExportDefPM> items = new ObservableCollection<AvailExportDefPM>();
            foreach (DefinitionItemPM def in definitions)
            {
                AvailExportDefPM availDef = new AvailExportDefPM(def);
                
                DefSpec spec = new DefSpec(availDef); 
                if (hidden.Contains(spec))
                {
                    availDef.Hidden = true;
                }
                items.Add(availDef);
            }
            this.ExposedDefinitions = items;
            FirePropertyChanged("ExposedDefinitions");
        }

        public DefinitionItemPM GetSingleDefinition(string localeIso, QKBDefinitionTypes type, string name)
        {
            IQKBDefinition def = null;
            bool done = false;

            // Searches the country locales in order, skipping the one named by the all-locales
            // resource, and walks each one's parent chain until a locale with the requested ISO
            // name turns up. The first match ends the search, and if GetDefinition returns null
            // there, so does this method.
            foreach(IQKBLocale locale in this.CountryLocales)
            {
                if (locale.Name == Resources.LocalesAll)
                    continue;

                for (IQKBLocale parentLocale = locale; parentLocale != null && done == false; parentLocale = parentLocale.Parent)
                {
                    if (localeIso == parentLocale.ISOName)
                    {
                        def = svcLocale.GetDefinition(parentLocale, type, name);
                        done = true;
                    }
                }

                if (done)
                {
                    break;
                }
            }

            DefinitionItemPM defPM = null;
            if (def != null)
            {
                defPM = new DefinitionItemPM(svcIcon, def);
            }

            return defPM;
        }


        /// <summary>
        /// Depth-first, parent before its children.
        /// </summary>
        private void RecurseGetCountryLocales(IList<IQKBLocale> list, IQKBLocale loc)
        {
            list.Add(loc);
            foreach(IQKBLocale child in loc.ChildrenLocale)
            {
                RecurseGetCountryLocales(list, child);
            }

        }

    }

    /// <summary>
    /// Identifies an export entry by name, definition type and locale ISO name, so hidden state can
    /// be matched against newly built view models.
    /// </summary>
    public class DefSpec
    {
        private string _name;
        private QKBDefinitionTypes _type;
        private string _iso;

        public DefSpec(AvailExportDefPM item)
        {
            this._name = item.Name;
            this._type = item.DefType;
            this._iso = item.Locale.ISOName;
        }

        public DefSpec(string name, QKBDefinitionTypes type, string iso)
        {
            this._name = name;
            this._type = type;
            this._iso = iso;
        }
            

        public override bool Equals(object obj)
        {
            bool equals = false;
            // Also treats an AvailExportDefPM with the same name, type and ISO name as equal.
            if (obj is AvailExportDefPM)
            {
                AvailExportDefPM other = (AvailExportDefPM)obj;
                if (other != null)
                {
                    equals = this._name == other.Name && this._type == other.DefType && this._iso == other.Locale.ISOName;
                }
            }
            else if (obj is DefSpec)
            {
                DefSpec other = (DefSpec)obj;
                if (other != null)
                {
                    equals = other._type == this._type && other._name == this._name && other._iso == this._iso;
                }
            }
            else
            {
                equals = base.Equals(obj);
            }

            return equals;
        }
        
        public override int GetHashCode()
        {
            // Built from the same three values that Equals compares, so equal keys get the same
            // hash.
            return (this._type.ToString() + this._name + this._iso).GetHashCode();
        }
    }
}
