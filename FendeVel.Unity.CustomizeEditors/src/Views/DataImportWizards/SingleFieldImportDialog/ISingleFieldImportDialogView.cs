/*
 * Dialog view with a readable and writable model, a selected item and a selection-changed event.
 */
using System.Windows.Controls;
using FendeVel.Unity.Common;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.SingleFieldImportDialog
{
    public interface ISingleFieldImportDialogView
    {
        object Model { get; set; }
        event SelectionEventHandler SelectionChanged;
        object SelectedItem { get; }
    }
}
