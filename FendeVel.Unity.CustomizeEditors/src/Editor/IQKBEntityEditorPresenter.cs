/*
 * Editor presenter for a QKB entity. It reports unsaved changes, saves them, and carries a
 * force-close flag.
 */
using FendeVel.Unity.Common.Editor;
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.CustomizeEditors.Editor
{
    public interface IQKBEntityEditorPresenter : IEditorPresenter
    {
        bool Changed { get; }
        bool Save();
        bool IsForceClose { get; set; }
    }

}
