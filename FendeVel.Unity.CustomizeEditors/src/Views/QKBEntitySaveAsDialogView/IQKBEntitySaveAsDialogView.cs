/*
 * Declares a view contract whose only member is a write-only Model.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.QKBEntitySaveAsDialogView
{
    public interface IQKBEntitySaveAsDialogView
    {
        object Model { set; }
    }
}
