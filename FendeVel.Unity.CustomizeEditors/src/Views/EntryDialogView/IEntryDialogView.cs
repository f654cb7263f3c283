/*
 * Entry dialog view with multi-edit and change-others flags and a call to focus its default
 * element.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.EntryDialogView
{
    public interface IEntryDialogView
    {
        object Model { set; }

        bool IsMultiEdit { get; set; }

        bool IsNeedDisplayChangeOther { get; set; }
        bool IsChangeOthers { get; }

        void FocusDefalutElement();
    }
}
