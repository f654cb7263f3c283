/*
 * A menu that rebuilds itself each time Model is set. It shows one "Scheme" item with save, save
 * as, undo and redo only when Model is a SchemeEditorPresenter; any other value leaves it empty.
 */
namespace FendeVel.Unity.CustomizeEditors.Editor.SchemeEditor
{
    using System.Windows.Controls;

    /// <summary>The scheme editor's menu: a "Scheme" menu with save, save as, undo and redo.</summary>
    public class SchemeMenu : Menu
    {
        public object Model
        {
            get { return DataContext; }
            set
            {
                DataContext = value;
                // Clearing first keeps a reassigned model from stacking items.
                Items.Clear();
                var presenter = value as SchemeEditorPresenter;
                if (presenter == null) return;
                var root = new MenuItem { Header = "_Scheme" };
                foreach (var command in new[] { presenter.Commands.Save, presenter.Commands.SaveAs, presenter.Commands.Undo, presenter.Commands.Redo })
                {
                    root.Items.Add(EditorCommandItems.MenuItem(command));
                }
                Items.Add(root);
            }
        }
    }
}
