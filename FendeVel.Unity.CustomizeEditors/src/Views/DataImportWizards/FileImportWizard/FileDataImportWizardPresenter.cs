/*
 * Runs the data import wizard for a file source, using FileChooseWizardPagePresenter as its source
 * chooser. Every change notification from that page is passed on to base.updateWizard, so the
 * wizard re-reads state such as CanNext. Dispose detaches that handler before the base class
 * cleans up.
 */
using System.ComponentModel;
using FendeVel.Unity.CustomizeEditors.Properties;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.FileImportWizard
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class FileDataImportWizardPresenter : AbstractDataImportWizardPresenter
    {
        /// <summary>
        /// Key of the file datasource
        /// </summary>
        public const string IMPORTER_KEY_FILE = "FILE";

        protected override ISourceChooserWizardPagePresenter SourceChooser { get; set; }
        private FileChooseWizardPagePresenter fileChooser;

        public FileDataImportWizardPresenter(IUnityContainer container, FileChooseWizardPagePresenter fileChooser)
            : base(container)
        {
            this.Title = Resources.DataImporterWizardTitle;
            // Subscribed before the chooser is stored, so no change the page raises from this
            // point on is missed.
            fileChooser.PropertyChanged += this.HandleFileChooserPropertyChanged;
            this.fileChooser = fileChooser;
            this.SourceChooser = fileChooser;
        }

        private void HandleFileChooserPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.updateWizard();
        }

        /// <summary>
        /// Removes the handler so the chooser's event no longer refers to this wizard.
        /// </summary>
        public override void Dispose()
        {
            if (this.fileChooser != null)
            {
                this.fileChooser.PropertyChanged -= this.HandleFileChooserPropertyChanged;
            }
            base.Dispose();
        }
    }
}
