/*
 * A tool bar that rebuilds its buttons each time Model is set. It shows save, undo and redo for a
 * SchemeEditorPresenter; any other value leaves it empty.
 */
namespace FendeVel.Unity.CustomizeEditors.Editor.SchemeEditor
{
    using System.Windows.Controls;

    /// <summary>The scheme editor's tool bar: save, undo and redo.</summary>
    public class SchemeToolBar : ToolBar
    {
        public object Model
        {
            get { return DataContext; }
            set
            {
                DataContext = value;
                Items.Clear();
                var presenter = value as SchemeEditorPresenter;
                if (presenter == null) return;
                foreach (var command in new[] { presenter.Commands.Save, presenter.Commands.Undo, presenter.Commands.Redo })
                {
                    Items.Add(EditorCommandItems.Button(command));
                }
            }
        }
    }
}
