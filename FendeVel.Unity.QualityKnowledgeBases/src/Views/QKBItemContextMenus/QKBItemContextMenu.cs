using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBItemContextMenus
{
    /// <summary>
    /// A context menu of the admin tree whose items are commands of the QKBCommands set as its DataContext:
    /// each item runs the command of that name and shows its text; a null name stands for a separator.
    /// </summary>
    public abstract class QKBItemContextMenu : ContextMenu
    {
        protected QKBItemContextMenu(params string[] commandNames)
        {
            foreach (string name in commandNames)
            {
                if (name == null)
                {
                    Items.Add(new Separator());
                    continue;
                }
                var item = new MenuItem();
                item.SetBinding(MenuItem.CommandProperty, new Binding(name));
                item.SetBinding(HeaderedItemsControl.HeaderProperty, new Binding(name + ".Text"));
                item.SetBinding(UIElement.VisibilityProperty, new Binding(name + ".Visibility"));
                Items.Add(item);
            }
        }
    }
}
