/*
 * Builds the table import wizard around a table chooser page, which it installs as the source
 * chooser. Every property change from that page triggers updateWizard; the page raises one when
 * the selected table changes CanNext. Dispose removes that handler before the base disposal, so
 * the page no longer calls back into the disposed wizard.
 */
using System.ComponentModel;
using FendeVel.Framework;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Unity.Common.Objects;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Properties;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.TableImportWizard
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class TableDataImportWizardPresenter : AbstractDataImportWizardPresenter
    {
        public const string IMPORTER_KEY_TABLE_MULTI_FIELDS = "TABLE_MULTI_FIELDS";
        private IUnityContainer container;
        private TableChooserWizardPagePresenter tableChooser;

        public TableDataImportWizardPresenter(IUnityContainer container, TableChooserWizardPagePresenter tableChooser)
            : base(container)
        {
            this.container = container;
            this.Title = Resources.DataImporterWizardTitle;

            tableChooser.PropertyChanged += (HandleTableChooserPropertyChanged);
            this.tableChooser = tableChooser;

            this.SourceChooser = tableChooser;
        }

        void HandleTableChooserPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is not checked, so any property change refreshes the wizard.
            this.updateWizard();
        }

        protected override ISourceChooserWizardPagePresenter SourceChooser
        {
            get;
            set;
        }

        public override void Dispose()
        {
            if (this.tableChooser != null)
            {
                tableChooser.PropertyChanged -= HandleTableChooserPropertyChanged;
            }
            base.Dispose();
        }
    }
}
