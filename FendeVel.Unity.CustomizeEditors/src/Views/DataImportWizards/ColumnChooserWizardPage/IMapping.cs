/*
 * Change-notifying link between one source field and one target field.
 */
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage
{
    public interface IMapping:INotifyPropertyChanged
    {
        IField SourceField { get; set; }
        IField TargetField { get; set; }
    }
}
