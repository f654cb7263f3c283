/*
 * Dialog view whose only member is a write-only Model property.
 */
using System.Windows;
using FendeVel.Unity.CustomizeEditors.PresentationModels;

namespace FendeVel.Unity.CustomizeEditors.Views.ContentListDialogView
{
    public interface IContentListDialogView
    {
        object Model { set; }
    }
}
