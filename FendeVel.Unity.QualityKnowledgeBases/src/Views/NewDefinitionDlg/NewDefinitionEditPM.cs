using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Composite.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.NewDefinitionDlg
{
    /// <summary>
    /// Presentation model for the new-definition dialog. It offers the definition and data types,
    /// suggests a name and follows data-type updates for its locale.
    /// </summary>
    public class NewDefinitionEditPM : NameEditPM, IDisposable
    {
        #region Private Members

        private QKBDefinitionTypes? selectedDefType;
        private IQKBDataType selectedDataType;
        private IQKBLocaleService svcLocale;
        private IEventAggregator aggregator;

        #endregion

        #region PM Properties

        /// <summary>
        /// Gets the definition's Locale.
        /// </summary>
        public IQKBLocale Locale
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the definitions definition types.
        /// </summary>
        public IList<QKBDefinitionTypes> DefTypes
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the available data types.
        ///
        /// NOT A GET/SET since modifications MUST go through the service 
        /// </summary>
        public ObservableCollection<IQKBDataType> DataTypes
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the selected definition type.
        /// Suggests a name when no name is set yet.
        /// </summary>
        public QKBDefinitionTypes? SelectedDefType
        {
            get
            {
                return this.selectedDefType;
            }

            set
            {
                // Re-setting the same value does nothing, so no new name is suggested.
                if (this.selectedDefType != value)
                {
                    this.selectedDefType = value;
                    this.UpdatePM();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected datatype
        /// </summary>
        public IQKBDataType SelectedDataType
        {
            get
            {
                return this.selectedDataType;
            }

            set
            {
                if (this.selectedDataType != value)
                {
                    this.selectedDataType = value;
                    // Raised only on a real change; Refresh relies on this to update the view
                    // after the list is rebuilt.
                    this.FirePropertyChanged("SelectedDataType");
                }
            }
        }
        #endregion

        /// <summary>
        /// Sets names with suggestions. So should be called after setting selected properties (like DefType or DataType).
        /// </summary>
        public void Init()
        {
            // Without a selected definition type there is nothing to base a name on, so Name is
            // left as it is.
            if (this.selectedDefType != null)
            {
                this.Name = svcLocale.CreateDefaultDefintionName(this.Locale, this.SelectedDefType.Value);
            }
        }

        public NewDefinitionEditPM(IQKBLocale locale, IQKBLocaleService svcLocale, IEventAggregator aggregator)
        {
            this.Locale = locale;
            this.svcLocale = svcLocale;
            this.aggregator = aggregator;

            this.DefTypes = DefinitionsListPM.PopulateDefinitionTypes();
            // Drops the first entry of the populated list, so it can't be chosen for a new
            // definition.
            this.DefTypes.RemoveAt(0); // No Type

            this.DataTypes = new ObservableCollection<IQKBDataType>();

            this.Refresh();

            // Unsubscribed in Dispose; the dialog presenter calls Dispose on OK success and on
            // Cancel.
            this.aggregator.GetEvent<DataTypeUpdatedEvent>().Subscribe(OnDataTypeUpdated, Microsoft.Practices.Composite.Presentation.Events.ThreadOption.UIThread);
        }

        private void UpdatePM()
        {
            // A suggestion replaces only an empty name, so a name the user typed survives a change
            // of definition type.
            if (string.IsNullOrEmpty(this.Name))
            {
                this.Init();
            }
        }

        private void Refresh()
        {
            // The selection is saved before the list is cleared, so it can be matched again by ID
            // afterwards.
            IQKBDataType dt = this.SelectedDataType;

            this.DataTypes.Clear();

            // we do not want to show overridden DataTypes. Leave them to the refresh of overridden ones
            foreach (IQKBDataType iter in this.svcLocale.GetDataTypes(this.Locale, true))
            {
                if (((IOverriddable)iter).OverriddenBy == null)
                    this.DataTypes.Add(iter);
            }

            // Restore the selected data type, the change will trigger the firechange.
            if (dt != null)
            {
                // The selection becomes null if the type no longer appears, for example once it is
                // overridden. SingleOrDefault throws if two entries share the ID.
                this.SelectedDataType = this.DataTypes.SingleOrDefault(item => item.ID == dt.ID);
            }
        }

        private void OnDataTypeUpdated(IQKBLocale locale)
        {
            if (this.Locale.ID == locale.ID)
            {
                this.Refresh();
            }
        }

        #region "IDisposable

        /// <summary>
        /// Cleans the presenter up and detaches from events to prevent leaking.
        /// </summary>
        public void Dispose()
        {
            // Cleanup
            this.aggregator.GetEvent<DataTypeUpdatedEvent>().Unsubscribe(OnDataTypeUpdated);
        }

        #endregion
    }
}
