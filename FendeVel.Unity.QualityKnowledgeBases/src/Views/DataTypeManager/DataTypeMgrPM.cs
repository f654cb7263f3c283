namespace FendeVel.Unity.QualityKnowledgeBases.Views.DataTypeManager
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;

    using FendeVel.BlueFusionPP;
    using FendeVel.Framework.Commands;
    using FendeVel.Framework.Logging;
    using FendeVel.Unity.Common.Commands;
    using FendeVel.Unity.Common.Miscellaneous;
    using FendeVel.Unity.Common.Services;
    using FendeVel.Unity.QualityKnowledgeBases.Events;
    using FendeVel.Unity.QualityKnowledgeBases.Objects;
    using FendeVel.Unity.QualityKnowledgeBases.Properties;
    using FendeVel.Unity.QualityKnowledgeBases.Services;
    using FendeVel.Unity.QualityKnowledgeBases.Views.DefinitionListDialog;

    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Unity;
    using VisualCommand = FendeVel.Unity.Common.Commands.VisualCommand;

    /// <summary>
    /// Presentation model for data type (datagrid and editing).
    /// </summary>
    public class DataTypeMgrPM : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The name start index.
        /// </summary>
        private const int NAME_START_INDEX = 1;

        #region privates

        /// <summary>
        /// The container.
        /// </summary>
        private IUnityContainer container;

        /// <summary>
        /// The aggregator.
        /// </summary>
        private IEventAggregator aggregator;
        
        /// <summary>
        /// The message box service.
        /// </summary>
        private IMessageBoxService svcMsgBox;

        /// <summary>
        /// The icon service.
        /// </summary>
        private IIconService svcIcon;

        /// <summary>
        /// The QKB icon service.
        /// </summary>
        private IQKBIconService svcQKBIcon;

        /// <summary>
        /// The commands.
        /// </summary>
        private ICommands commands;

        /// <summary>
        /// The selected item.
        /// </summary>
        private DataTypeEditItem seletedItem;

        /// <summary>
        /// The removed list.
        /// </summary>
        private IList<DataTypeEditItem> removedList;

        /// <summary>
        /// The locale.
        /// </summary>
        private IQKBLocale locale;

        /// <summary>
        /// The locale service.
        /// </summary>
        private IQKBLocaleService svcLocale;

        /// <summary>
        /// Flag for ignore collection changed event.
        /// </summary>
        private bool ignoreItemsChanged;

        /// <summary>
        /// The children items.
        /// </summary>
        private IList<DataTypeEditItem> childrenItems;

        /// <summary>
        /// The opened defenition data types.
        /// </summary>
        private IList<IQKBDataType> openedDefsDataTypes;

        /// <summary>
        /// List of opened Definition
        /// </summary>
        private IList<IQKBDefinition> openedDefinitions;
        
        #endregion

        #region Commands

        #region NewDataType - VisualCommand

        /// <summary>
        /// Gets NewDataType.
        /// </summary>
        public VisualCommand NewDataType { get; private set; }

        #endregion

        #region Duplicate - VisualCommand

        /// <summary>
        /// Gets Duplicate.
        /// </summary>
        public VisualCommand Duplicate { get; private set; }

        #endregion

        #region Delete - VisualCommand

        /// <summary>
        /// Gets Delete.
        /// </summary>
        public VisualCommand Delete { get; private set; }
        #endregion

        #region DeleteToken - VisualCommand
        /// <summary>
        /// Gets DeleteToken.
        /// </summary>
        public VisualCommand DeleteToken { get; private set; }
        #endregion

        #endregion

        /// <summary>
        /// Logger for write log file.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
        
        #region Public properties

        /// <summary>
        /// Gets or sets owner.
        /// </summary>
        public Window Owner { get; set; }

        /// <summary>
        /// Gets data type edit items.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DataTypeEditItem> Items { get; private set; }

        /// <summary>
        /// Gets or sets selected item.
        /// </summary>
        public DataTypeEditItem SelectedItem
        {
            get 
            { 
                return this.seletedItem; 
            }

            set
            {
                // Reassigning the same item skips the rewiring but still recomputes command
                // availability below.
                if (this.seletedItem != value)
                {
                    // Save the token reference for reassigning the selected token to the previous
                    // qkb locale token instance.
                    DataTypeEditItem oldSelectItem = null;
                    // The token selected on the outgoing item is remembered here and set back
                    // after the switch, because the new binding may reset it.
                    IQKBToken oldSelectToken = null;
                    if (this.seletedItem != null)
                    {
                        oldSelectItem = this.seletedItem;
                        oldSelectToken = oldSelectItem.SelectedToken;
                        // Both handlers are detached from the old item; otherwise edits to it
                        // would still change this model's command state and overridden markers.
                        this.seletedItem.PropertyChanged -= this.UpdateCommandsOnPropertyChanged;
                        this.seletedItem.PropertyChanged -= this.UpdateOverriddenStatusOnPropertyChanged;
                    }

                    // Set the new selected edit item.
                    this.seletedItem = value;
                    if (this.seletedItem != null)
                    {
                        // The current name is taken as the baseline, so the item can tell renaming
                        // back to its own name apart from clashing with another item.
                        this.seletedItem.InitialName = this.seletedItem.Name;
                        // Hands over the live collection rather than a copy, so duplicate-name
                        // checks see items added later.
                        this.seletedItem.ExistDataTypes = this.Items;
                        this.seletedItem.OpenedDefsDataTypes = this.OpenedDefsDataTypes;
                        this.seletedItem.OpenedDefinitions = this.OpenedDefinitions;
                        this.seletedItem.PropertyChanged += this.UpdateCommandsOnPropertyChanged;
                        this.seletedItem.PropertyChanged += this.UpdateOverriddenStatusOnPropertyChanged;

                        // update properties on refresh management
                        this.seletedItem.RefreshDataTypeProperties();
                    }

                    // Raised before the old token is put back, so the view has already rebound to
                    // the new item by then.
                    this.FirePropertyChanged("SelectedItem");

                    // Reassign the selected token to the new qkb locale token instance.
                    if (oldSelectItem != null && oldSelectToken != null)
                    {
                        oldSelectItem.SelectedToken = oldSelectToken;
                    }
                }

                // Update command availability.
                this.Duplicate.IsEnabled = !this.locale.IsReadOnly && this.seletedItem != null;
                // Delete is allowed only when an item is selected and reports itself removable; a
                // data type still in use is confirmed separately in ExecuteDelete.
                this.Delete.IsEnabled = this.seletedItem != null && this.seletedItem.IsRemovable;
            }
        }

        /// <summary>
        /// Updates overridden by field.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        private void UpdateOverriddenStatusOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The overridden state depends only on name and locale, so other changes skip the full
            // rescan of all items.
            if (e.PropertyName == "Name" || e.PropertyName == "Locale")
            {
                this.UpdateOverriddenBy();
            }
        }

        /// <summary>
        /// Updates commands on PropertyChanged event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The event args.
        /// </param>
        private void UpdateCommandsOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Error")
            {
                // Any validation error disables all three list commands until it is fixed, so the
                // user cannot leave an invalid item behind.
                bool isNoErrors = string.IsNullOrEmpty(this.seletedItem.Error);
                this.NewDataType.IsEnabled = isNoErrors;
                this.Duplicate.IsEnabled = isNoErrors;
                this.Delete.IsEnabled = isNoErrors;
            }

            if (e.PropertyName == "Name" || e.PropertyName == "DataType")
            {
                this.FirePropertyChanged("DataTypes");
            }
        }

        /// <summary>
        /// Sets QKB locale.
        /// </summary>
        public IQKBLocale QKBLocale
        {
            set
            {
                if (this.locale != value)
                {
                    this.locale = value;
                    // Changing the locale reloads the whole list; setting the same locale again
                    // does nothing.
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Gets locales.
        /// </summary>
        public IList<IQKBLocale> Locales { get; private set; }

        /// <summary>
        /// Gets or sets InitDataType.
        /// </summary>
        public IQKBDataType InitDataType { get; set; }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DataTypeMgrPM"/> class.
        /// </summary>
        /// <param name="container">
        /// The container.
        /// </param>
        /// <param name="aggregator">
        /// The aggregator.
        /// </param>
        /// <param name="locale">
        /// The locale.
        /// </param>
        /// <param name="svcLocale">
        /// The locale service.
        /// </param>
        /// <param name="commands">
        /// The commands.
        /// </param>
        /// <param name="svcMsgBox">
        /// The message box service.
        /// </param>
        /// <param name="svcIcon">
        /// The icon service.
        /// </param>
        /// <param name="svcQKBIcon">
        /// The QKB icon service.
        /// </param>
        public DataTypeMgrPM(IUnityContainer container, IEventAggregator aggregator, IQKBLocale locale, IQKBLocaleService svcLocale, ICommands commands, IMessageBoxService svcMsgBox, IIconService svcIcon, IQKBIconService svcQKBIcon)
        {
            this.container = container;
            this.svcMsgBox = svcMsgBox;
            this.aggregator = aggregator;
            this.svcIcon = svcIcon;
            this.svcQKBIcon = svcQKBIcon;
            this.commands = commands;
            this.locale = locale;
            this.svcLocale = svcLocale;
            this.Items = new System.Collections.ObjectModel.ObservableCollection<DataTypeEditItem>();
            // Every add or remove recomputes the overridden markers, except during a bulk Refresh,
            // which sets ignoreItemsChanged.
            this.Items.CollectionChanged += this.HandleItemsCollectionChanged;
            this.removedList = new List<DataTypeEditItem>();
            this.Locales = new List<IQKBLocale>();
            
            this.InitCommands();
        }

        /// <summary>
        /// Listens to the collections CollectionChanged event and updates the OverridenBy fields when an item is added.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The details of the event.
        /// </param>
        private void HandleItemsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (this.ignoreItemsChanged)
            {
                return;
            }

            this.UpdateOverriddenBy();
        }

        /// <summary>
        /// Initializes commands.
        /// </summary>
        private void InitCommands()
        {
            this.NewDataType = new VisualCommand(
                new System.Action(this.ExecuteNewDataType),
                Resources.CommandNewDataTypeText,
                this.svcQKBIcon.GetNewIcon("DataType", "16"),
                Resources.CommandNewDataTypeToolTip);
            // A read-only locale never allows new data types; duplicate and delete are enabled
            // later, once something is selected.
            this.NewDataType.IsEnabled = !this.locale.IsReadOnly;

            this.Duplicate = new VisualCommand(
                new System.Action(this.ExecuteDuplicate),
                Resources.DataTypeManagerCommandDuplicateText,
                this.svcIcon.GetActionIcon("Duplicate16.png"),
                Resources.CommandDuplicateDataTypeToolTip);
            this.Duplicate.IsEnabled = false;

            this.Delete = new VisualCommand(new System.Action(this.ExecuteDelete), this.commands.Delete.Text, this.svcIcon.GetActionIcon("Delete16.png"), this.commands.Delete.ToolTip, this.commands.Delete.KeyGesture);
            this.Delete.IsEnabled = false;

            this.DeleteToken = new VisualCommand(new System.Action(this.ExecuteDeleteToken), this.commands.Delete.Text, this.svcIcon.GetActionIcon("Delete16.png"), this.commands.Delete.ToolTip, this.commands.Delete.KeyGesture);
            // Always enabled here; whether a token can actually be deleted is checked against the
            // item's own command when this runs.
            this.DeleteToken.IsEnabled = true;
        }

        /// <summary>
        /// Gets a value indicating whether presenter is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // With nothing selected, the state counts as valid.
                return this.seletedItem == null || string.IsNullOrEmpty(this.seletedItem.Error);
            }
        }

        /// <summary>
        /// Creates new data type and add it to Items.
        /// </summary>
        private void ExecuteNewDataType()
        {
            if (this.IsValid)
            {
                DataTypeEditItem item = this.PopulateNewItemPM();
                this.Items.Add(item);
                this.SelectedItem = item;

                // notify that the data types are changed (for the duplicate & delete commands)
                this.FirePropertyChanged("DataTypes");
                
                // tell the view to focus the text field
                this.FirePropertyChanged("NewDataType");
            }
        }

        /// <summary>
        /// Duplicates the selected item and add new item to Items.
        /// </summary>
        private void ExecuteDuplicate()
        {
            if (this.IsValid)
            {
                // The name comes from the duplicate-name format and is unique among the current
                // items; for example, if the first two candidates are taken, the third is used.
                DataTypeEditItem item = this.SelectedItem.Clone(this.CreateDuplicateDataTypeName(this.SelectedItem.Name));
                this.Items.Add(item);
                this.SelectedItem = item;

                // notify that the data types are changed (for the duplicate & delete commands)
                this.FirePropertyChanged("DataTypes");
                
                // tell the view to focus the text field, since a duplicated datatype is more like a new one to create than anything else
                this.FirePropertyChanged("NewDataType");
            }
        }

        /// <summary>
        /// Deletes the selected item.
        /// </summary>
        private void ExecuteDelete()
        {
            // Items created in this session have no model and are removed without confirmation.
            IQKBDataType type = this.SelectedItem.Model;
            bool delete = true;
            // A stored type that cannot be removed is deleted only after the user confirms a
            // dialog that lists where it is used.
            if (type != null && !type.IsRemovable)
            {
                IDefinitionListDialogPresenter dialog = this.container.Resolve<IDefinitionListDialogPresenter>();
                dialog.Title = Resources.DeleteDataTypeConfirmDialogTitle;
                dialog.OKText = Resources.DeleteDataTypeConfirmDialogOKText;
                dialog.Label = string.Format(Resources.DeleteDataTypeConfirmDialogLabel, type.Name);
                dialog.Items = this.svcLocale.FindUsage(type);
                delete = dialog.Show();
            }

            if (delete)
            {
                this.RemoveSelectedItem();

                // notify that the data types are changed (for the duplicate & delete commands)
                this.FirePropertyChanged("DataTypes");
            }
        }

        /// <summary>
        /// Remove the selected token.
        /// </summary>
        private void ExecuteDeleteToken()
        {
            if (this.SelectedItem != null && this.SelectedItem.DeleteToken.IsEnabled)
            {
                this.SelectedItem.DeleteToken.Execute(null);
            }
        }

        /// <summary>
        /// Removes the selected item.
        /// </summary>
        private void RemoveSelectedItem()
        {
            // Recorded for SaveToModel, which deletes it from the knowledge base only when OK is
            // pressed.
            this.removedList.Add(this.SelectedItem);
            int index = this.Items.IndexOf(this.SelectedItem);
            this.Items.Remove(this.SelectedItem);

            // Selects the row that took the removed item's place, or the new last row. For
            // example, removing index 4 of 5 items selects index 3; removing the only item leaves
            // nothing selected.
            index = Math.Min(this.Items.Count - 1, index);
            if (index < 0)
            {
                this.SelectedItem = null;
            }
            else
            {
                this.SelectedItem = this.Items[index];
            }
        }

        /// <summary>
        /// Refreshes presenter.
        /// </summary>
        public void Refresh()
        {
            // Suppresses a rescan of overridden markers for each of the many adds below.
            this.ignoreItemsChanged = true;

            this.Items.Clear();
            this.Locales.Clear();

            IQKBLocale tempLocale = this.locale;
            // Walks from the current locale up through its parents and keeps only licensed ones.
            // The current locale must not be null, because the loop reads it at least once.
            do
            {
                if (tempLocale.IsLicensed)
                {
                    this.Locales.Add(tempLocale);
                }

                tempLocale = tempLocale.Parent;
            }
            while (tempLocale != null);
            
            IEnumerable<string> localeMneumonics = Locales.Select(l => l.Name);

            foreach (IQKBDataType datatype in this.svcLocale.GetDataTypes(this.locale, true))
            {
                // Types from unlicensed locales in the chain are left out of the list.
                if (localeMneumonics.Contains(datatype.Locale.Name))
                {
                    this.Items.Add(this.PopulateItemPM(datatype));
                }
            }

            this.ignoreItemsChanged = false;
            this.UpdateOverriddenBy();

            if (this.Items.Count > 0)
            {
                if (this.InitDataType == null)
                {
                    this.SelectedItem = this.Items[0];
                }
                else
                {
                    // If the initial type is not among the loaded items, the selection becomes
                    // null.
                    this.SelectedItem = this.Items.FirstOrDefault(item => item.Model.ID == this.InitDataType.ID);
                }
            }
        }

        /// <summary>
        /// Save the things in model of <see cref="DataTypeMgrPM"/>.
        /// </summary>
        public void SaveToModel()
        {
            bool dirty = false;
            StringBuilder builder = new StringBuilder();

            // Deletions run before saves, so a new item can take the name of a removed one.
            foreach (DataTypeEditItem edit in this.removedList)
            {
                dirty = true;
                if (edit.Model != null)
                {
                    try
                    {
                        this.svcLocale.Delete(edit.Model);
                    }
                    catch (Exception ex)
                    {
                        // BFExceptionSingle carries its own message text, which is used instead of
                        // Message.
                        string message = ex is BFExceptionSingle
                                             ? ((BFExceptionSingle)ex).GetMessage()
                                             : ex.Message;
                        log.ErrorFormat("Failed to delete data type {0} - {1}", edit.Name, ex);
                        builder.Append(string.Format(Resources.ManageDataTypeDialogDeleteDatatypeErrorMsg, edit.Name, message)).Append(Environment.NewLine);
                    }
                }
            }

            foreach (DataTypeEditItem edit in this.Items)
            {
                if (edit.IsDirty)
                {
                    dirty = true;
                    try
                    {
                        edit.Save();
                    }
                    catch (Exception ex)
                    {
                        builder.Append(ex.Message).Append(Environment.NewLine);
                    }
                }
            }

            // The reload runs even after failures; errors are shown and the change event is raised
            // only if it reports success.
            bool reload = this.svcLocale.SaveAndReload();

            if (reload && builder.Length > 0)
            {
                // Removes the trailing newline added after the last error.
                builder.Remove(builder.Length - Environment.NewLine.Length, Environment.NewLine.Length);
                this.svcMsgBox.Show(this.Owner, builder.ToString(), Resources.ManageDataTypeDialogErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // Non-short-circuit '&', with the same result as '&&' here because both sides are
            // plain bools.
            if (reload & dirty)
            {
                this.aggregator.GetEvent<DataTypeUpdatedEvent>().Publish(this.locale);
            }
        }

        /// <summary>
        /// Gets the data types of the opened definitions.
        /// </summary>
        private IList<IQKBDataType> OpenedDefsDataTypes
        {
            get
            {
                if (this.openedDefsDataTypes == null)
                {
                    // Cached on first use, so definitions opened later while the dialog is shown
                    // are not picked up.
                    this.openedDefsDataTypes = this.svcLocale.OpenedQBKEntities.Where(item => item is IQKBDefinition)
                        .Select(item => (item as IQKBDefinition).DataType).Distinct().ToList();
                }

                return this.openedDefsDataTypes;
            }
        }

        /// <summary>
        /// Gets the opened definitions.
        /// </summary>
        private IList<IQKBDefinition> OpenedDefinitions
        {
            get
            {
                if (this.openedDefinitions == null)
                {
                    this.openedDefinitions = svcLocale.OpenedQBKEntities
                        .Where(item => item is IQKBDefinition)
                        .Select(item => item as IQKBDefinition).ToList();
                }

                return this.openedDefinitions;
            }
        }

        /// <summary>
        /// Populates edit item.
        /// </summary>
        /// <returns>
        /// edit item
        /// </returns>
        private DataTypeEditItem PopulateItemPM()
        {
            // Each item is resolved from the container so that it receives its own service
            // dependencies.
            return this.container.Resolve<DataTypeEditItem>();
        }

        /// <summary>
        /// Populates new item.
        /// </summary>
        /// <returns>
        /// edit item
        /// </returns>
        private DataTypeEditItem PopulateNewItemPM()
        {
            DataTypeEditItem childItem = this.PopulateItemPM();
            childItem.Name = this.CreateDefaultDataTypeName();
            childItem.Locale = this.locale;
            childItem.AvailableLocales = this.Locales;
            childItem.DialogContainer = this.Owner;
            return childItem;
        }

        /// <summary>
        /// Populate item with data type.
        /// </summary>
        /// <param name="datatype">
        /// The data type.
        /// </param>
        /// <returns>
        /// edit item.
        /// </returns>
        private DataTypeEditItem PopulateItemPM(IQKBDataType datatype)
        {
            DataTypeEditItem childItem = this.PopulateItemPM();
            childItem.Model = datatype;
            childItem.DialogContainer = this.Owner;
            return childItem;
        }

        /// <summary>
        /// create default data type name.
        /// </summary>
        /// <returns>
        /// default name.
        /// </returns>
        private string CreateDefaultDataTypeName()
        {
            string nameFmt = Resources.ManageDataTypeDialogNewDataTypeNameFmt;
            int start = DataTypeMgrPM.NAME_START_INDEX;
            IList<string> names = Items.Select(item => item.Name).ToList();

            // Tries the numbered default names from NAME_START_INDEX upward and returns the first
            // not already used; the check is exact and case-sensitive.
            while (names.Contains(string.Format(nameFmt, start)))
            {
                start++;
            }

            return string.Format(nameFmt, start);
        }

        /// <summary>
        /// create duplicate data type name.
        /// </summary>
        /// <param name="oldName">
        /// The old name.
        /// </param>
        /// <returns>
        /// duplicate name.
        /// </returns>
        private string CreateDuplicateDataTypeName(string oldName)
        {
            string nameFmt = Resources.ManageDataTypeDialogDuplicateDataTypeNameFmt;
            int start = DataTypeMgrPM.NAME_START_INDEX;
            IList<string> names = Items.Select(item => item.Name).ToList();

            while (names.Contains(string.Format(nameFmt, oldName, start)))
            {
                start++;
            }

            return string.Format(nameFmt, oldName, start);
        }
        #region INotifyPropertyChanged

        /// <summary>
        /// The property changed event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fire property changed event;
        /// </summary>
        /// <param name="propName">changed property name</param>
        private void FirePropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            if (this.Items != null)
            {
                this.Items.CollectionChanged -= this.HandleItemsCollectionChanged;
            }
        }

        #region Overridden by update

        /// <summary>
        /// Updates the <see cref="DataTypeEditItem.OverriddenBy"/> Property.
        /// </summary>
        public void UpdateOverriddenBy()
        {
            foreach (DataTypeEditItem item in this.Items)
            {
                // Call the static method in the locale service <see cref="FendeVel.Unity.QualityKnowledgeBases.Services.QKBLocaleService.FindOverriddenBy{T}"/>.
                item.OverriddenBy = QKBLocaleService.FindOverriddenBy<DataTypeEditItem>(item.Name, item.Locale, this.Items);
            }
        }
        #endregion
    }
}
