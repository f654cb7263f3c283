/*
 * Presents the wizard's first page, where the user picks a data file. It binds the view to a
 * FileImporterOptionsPM and enables Next once a file path is set. On Next it builds a
 * DelimiterFileImporter or a FixedWidthFileImporter from those options and runs a three-row sample
 * import. The sample values are added to each output field's description. Both the importer and
 * its fields are exposed to the rest of the wizard through DataImporter and OutputFields.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.FileImportWizard
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// chooser a file data source for importing data.
    /// </summary>
    public class FileChooseWizardPagePresenter : AbstractWizardPagePresenter, ISourceChooserWizardPagePresenter
    {
        private IUnityContainer container;
        private IMessageBoxService svcMsg;
        private FileImporterOptionsPM pm;

        /// <summary>
        /// Stays null until OnNextFrom has built an importer. OutputFields depends on it.
        /// </summary>
        public IImporter DataImporter
        {
            get; private set;
        }

        /// <summary>
        /// The view is bound to the options object, and this presenter listens to that object's
        /// changes to keep CanNext current.
        /// </summary>
        public FileChooseWizardPagePresenter(IUnityContainer container, IMessageBoxService svcMsg, FileChooseWizardPageView view, FileImporterOptionsPM pm)
        {
            this.container = container;
            this.svcMsg = svcMsg;
            this.pm = pm;
            this.Title = Resources.DataImporterWizardSelectFile;
            view.DataContext = this.pm;
            this.View = view;
            this.pm.PropertyChanged += this.OnPMPropertyChanged;
        }

        /// <summary>
        /// Only a change to FilePath recomputes CanNext. Other incomplete settings are caught later
        /// in OnNextFrom through IncompleteMessage.
        /// </summary>
        void OnPMPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FilePath")
            {
                this.canNext = !string.IsNullOrEmpty(pm.FilePath);
                this.FirePropertyChanged("CanNext");
            }
        }

        private bool canNext = false;
        public override bool CanNext
        {
            get
            {
                return this.canNext;
            }
        }

        /// <summary>
        /// Checks run in this order: the options' validation message, then building the importer,
        /// then the engine setup error, then the sample import. Each failure shows an error box and
        /// keeps the wizard on this page.
        /// </summary>
        public override bool OnNextFrom() 
        {
            bool next = true;
            if (!string.IsNullOrEmpty(this.pm.IncompleteMessage))
            {
                this.svcMsg.Show(this.pm.IncompleteMessage, Resources.ErrorMessageDialogTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            if (this.pm.IsDelimitedFile)
            {
                // The skip count is 0 when header skipping is off. A custom delimiter replaces the
                // selected entry's character, and the "None" qualifier passes its default '\0'.
                var tempImporter = new DelimiterFileImporter(pm.FilePath, pm.FileEncoding, pm.SkipHeaderRows ? pm.SkipedHeaderRowCount.Value : 0, pm.IsCustomizeDelimiter ? pm.CustomizeDelimiter : pm.SelectedDelimiter.Character, pm.SelectedQualifier.Character);
                this.DataImporter = tempImporter;
            }
            else
            {
                // Assigning Columns also rebuilds the importer's AvailableFields, which
                // OutputFields returns.
                var tempImporter = new FixedWidthFileImporter(pm.FilePath, pm.FileEncoding);
                tempImporter.SkipedHeaderRowCount = pm.SkipHeaderRows ? pm.SkipedHeaderRowCount.Value : 0;
                tempImporter.Columns = pm.ColumnDefinitions;
                this.DataImporter = tempImporter;
            }

            // This message comes from the engine setup in the importer's constructor.
            if (!string.IsNullOrEmpty(this.DataImporter.ErrorMsg))
            {
                this.svcMsg.Show(this.DataImporter.ErrorMsg, Resources.ErrorMessageDialogTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            // Next proceeds even when the sample import fails; only the field descriptions are
            // affected.
            this.MakeUpSampleData();
            return next; 
        }

        /// <summary>
        /// Imports every available field, capped at 3 rows, and joins each field's values with ",
        /// ". For example, a field "Code" with values a, b and c becomes "Code (a, b, c)". Table
        /// column i is read for field i, so this relies on the table columns following the
        /// OutputFields order.
        /// </summary>
        private void MakeUpSampleData()
        {
            this.DataImporter.ImportedFields = this.OutputFields;
            this.DataImporter.MaxRowCount = 3;
            var table = this.DataImporter.ImportData();
            if (this.DataImporter.ImportSucceed && table != null)
            {
                for (int i = 0; i < this.OutputFields.Count; i++)
                {
                    var counter = new StringBuilder();
                    foreach (DataRow row in table.Rows)
                    {
                        counter.Append(row[i] != null ? row[i].ToString() : string.Empty);
                        counter.Append(", ");
                    }

                    // The builder is empty only when the table has no rows; the description is
                    // then the plain field name.
                    if (counter.Length == 0)
                    {
                        this.OutputFields[i].Description = this.OutputFields[i].Name;
                    }
                    else
                    {
                        // Removes the trailing ", " left by the loop.
                        this.OutputFields[i].Description = string.Format("{0} ({1})", this.OutputFields[i].Name, counter.Remove(counter.Length - 2, 2).ToString());
                    }
                }
            }
        }

        #region INotifyPropertyChanged Implement

        /// <summary>
        /// Raised for CanNext. FileDataImportWizardPresenter listens to it to refresh the wizard.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion
        /// <summary>
        /// Returns a new empty list while no importer exists. Otherwise it casts the importer to
        /// IFileImporter to read its AvailableFields.
        /// </summary>
        public IList<IField> OutputFields
        {
            get
            {
                if (this.DataImporter != null)
                {
                    return ((IFileImporter)this.DataImporter).AvailableFields;
                }
                return new List<IField>();
            }
        }
    }
}
