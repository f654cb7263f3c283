/*
 * Runs a two-page import wizard: a source page supplied by a subclass, then a field page that is a
 * column selector, or a column mapper when more than one target field is given. Entering the field
 * page feeds it the source's output fields and the target fields. Finishing caps the importer at
 * 1000 rows, passes it the selected source fields, imports into ImportedTable and copies the
 * target indexes. TargetFields must be set before Show, because Show builds the page list from
 * whichever field page exists at that moment. Each field page swap also moves the PropertyChanged
 * subscription, so only the live page drives updateWizard.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Practices.Unity;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public abstract class AbstractDataImportWizardPresenter : AbstractWizardPresenter, IDataImportPresenter
    {
        /// <summary>
        /// Row cap applied to the source importer in OnFinish.
        /// </summary>
        public const int IMPORT_MAXIMUM_ROWS = 1000;

        private IUnityContainer container;
        private IList<IField> targetFields;

        /// <summary>
        /// This is the wizard page that the user interacts with to choose the source of the data.
        /// </summary>
        protected abstract ISourceChooserWizardPagePresenter SourceChooser { get; set; }
        protected IColumnChooserWizardPagePresenter FieldChooser { get; set; }

        public AbstractDataImportWizardPresenter(IUnityContainer container)
            : base(container)
        {
            this.container = container;

            // Default field page. It is replaced by a mapping page if TargetFields later receives
            // more than one field.
            FieldChooser = this.container.Resolve<ColumnSelectionWizardPagePresenter>();
            // Any property change on the field page re-runs updateWizard, so the wizard reflects
            // the page's new state.
            FieldChooser.PropertyChanged += HandleFieldChooserPropertyChanged;

            Help.Visibility = System.Windows.Visibility.Collapsed;

            Height = 450;
            Width = 400;
        }

        private void HandleFieldChooserPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.updateWizard();
        }

        public override void OnNext()
        {
            // The base call advances first, so the check below sees the page just entered. The
            // field page is refreshed every time it is reached, which picks up a changed source
            // choice.
            base.OnNext();

            if (CurrentPage == FieldChooser)
            {
                FieldChooser.UpdateSourceFields(SourceChooser.OutputFields);
                FieldChooser.UpdateTargetFields(TargetFields);
            }
        }

        public override bool Show()
        {
            Pages = new List<IWizardPagePresenter>()
            {
                SourceChooser,
                FieldChooser,
            };

            return base.Show();
        }

        public override void OnFinish()
        {
            // The row cap and the column list must both be set before ImportData runs.
            SourceChooser.DataImporter.MaxRowCount = IMPORT_MAXIMUM_ROWS;
            SourceChooser.DataImporter.ImportedFields = FieldChooser.SelectedSourceFields;

            ImportedTable = SourceChooser.DataImporter.ImportData();

            // Copied even when the import failed. In that case ImportedTable holds whatever
            // ImportData returned.
            TargetFieldIndexes = FieldChooser.TargetFieldIndexes;

            if (!SourceChooser.DataImporter.ImportSucceed)
            {
                String mesg = Resources.DataImporterWizardImportFailedErrorMessage;
                container.Resolve<IMessageBoxService>().Show(mesg
                        , Resources.DataImporterWizardImportFailedErrorTitle
                        , System.Windows.MessageBoxButton.OK
                        , System.Windows.MessageBoxImage.Error);
            }

            base.OnFinish();
        }

        public override void Dispose()
        {
            if (FieldChooser != null)
            {
                FieldChooser.PropertyChanged -= HandleFieldChooserPropertyChanged;
            }

            if (SourceChooser != null &&
                SourceChooser.DataImporter != null)
            {
                SourceChooser.DataImporter.Dispose();
            }

            base.Dispose();
        }

        #region IDataImportPresenter Members

        public DataTable ImportedTable { get; protected set; }

        public IList<IField> TargetFields
        {
            protected get
            {
                return targetFields;
            }
            set
            {
                // Zero or one target field keeps the selection page, while three fields, for
                // example, swap in the mapping page. The old page's handler is removed first so it
                // no longer calls updateWizard.
                if (value != null && value.Count > 1)
                {
                    if (FieldChooser != null)
                    {
                        FieldChooser.PropertyChanged -= HandleFieldChooserPropertyChanged;
                    }

                    FieldChooser = container.Resolve<ColumnMappingWizardPagePresenter>();
                    FieldChooser.PropertyChanged += HandleFieldChooserPropertyChanged;
                }

                targetFields = value;
            }
        }

        public IList<int> TargetFieldIndexes { get; private set; }

        #endregion
    }

    public class DataImportWizardInfo
    {
        #region Properties

        public String Name { get; private set; }

        public System.Windows.Media.ImageSource Icon { get; private set; }

        public String Key { get; private set; }

        #endregion

        public DataImportWizardInfo(String name, System.Windows.Media.ImageSource icon, string key)
        {
            Name = name;
            Icon = icon;
            Key = key;
        }
    }
}
