using System.Collections.Generic;
using System.Windows.Controls;
using FendeVel.Framework.Commands;

namespace FendeVel.Unity.Common.Navigation
{
    /// <summary>
    /// A tree item that gives the context menu for its current selection, as a menu or as commands.
    /// </summary>
    public interface IContextMenuProvider
    {
        List<IVisualCommand> ContextMenuCommands { get; }

        ContextMenu ContextMenu { get; }
    }
}
