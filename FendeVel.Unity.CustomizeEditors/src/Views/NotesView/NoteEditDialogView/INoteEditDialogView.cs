/*
 * Note edit dialog view with a readable and writable Model object.
 */
using FendeVel.Unity.CustomizeEditors.Models;

namespace FendeVel.Unity.CustomizeEditors.Views.NotesView.NoteEditDialogView
{
    public interface INoteEditDialogView
    {
        object Model { get; set; }
    }
}
