/*
 * A menu that rebuilds itself each time Model is set. Any value other than a
 * DefinitionEditorPresenter leaves it empty. A presenter gives one "Definition" item holding its
 * save, refresh and QKB-reload commands, then a separator, then the diagram commands resolved from
 * that presenter's container.
 */
namespace FendeVel.Unity.CustomizeEditors.Editor.DefinitionEditor
{
    using System.Windows.Controls;
    using FendeVel.Unity.CustomizeEditors.Commands;
    using Microsoft.Practices.Unity;

    /// <summary>The definition editor's menu: a "Definition" menu holding the editor and diagram commands.</summary>
    public class DefinitionEditorMenu : Menu
    {
        public object Model
        {
            get { return DataContext; }
            set
            {
                DataContext = value;
                // Clearing first keeps a reassigned model from adding a second "Definition" item.
                Items.Clear();
                var presenter = value as DefinitionEditorPresenter;
                if (presenter == null) return;
                // The underscore makes D the item's access key.
                var root = new MenuItem { Header = "_Definition" };
                foreach (var command in new[] { presenter.Commands.Save, presenter.Commands.Refresh, presenter.Commands.ReloadQKB })
                {
                    root.Items.Add(EditorCommandItems.MenuItem(command));
                }
                root.Items.Add(new Separator());
                // Resolved from the presenter's own container, so the commands are the ones
                // registered for this editor.
                var d = presenter.Container.Resolve<IDefinitionCommands>();
                foreach (var command in new[] { d.Insert, d.Remove, d.EditNote, d.AddNote, d.MoveUp, d.MoveDown, d.SetUsedFlag, d.ColorSelection, d.Hold, d.AutoLayout, d.GridOption, d.ShowPropView, d.ShowTestView })
                {
                    root.Items.Add(EditorCommandItems.MenuItem(command));
                }
                Items.Add(root);
            }
        }
    }
}
