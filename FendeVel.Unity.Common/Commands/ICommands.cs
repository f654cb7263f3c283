/*
 * Declares the studio's shared command set: 59 get-only CompoundCommand properties, one per shared
 * menu or tool bar entry, plus two calls that attach and detach a framework visual command's key
 * gesture on a view object. A view that handles one of these entries works with the matching
 * property while it is shown. It should pair AddKeyBinding with RemoveKeyBinding for the same view
 * and command, so the gesture does not stay bound after the view goes. The interface itself holds
 * no state.
 */
namespace FendeVel.Unity.Common.Commands
{
    /// <summary>
    /// The studio's shared commands (its menu and tool bar entries). A view registers its own command with one
    /// of them while the view is shown, and may bind the command's key gesture in the view.
    /// </summary>
    public interface ICommands
    {
        /// <summary>
        /// The properties are kept in alphabetical order and expose only getters, so callers can
        /// use the shared command objects but cannot replace them.
        /// </summary>
        CompoundCommand AddNote { get; }

        CompoundCommand ClearAllVariables { get; }

        CompoundCommand ClearCachedCredentials { get; }

        CompoundCommand ClearVariables { get; }

        CompoundCommand Close { get; }

        CompoundCommand ContextHelp { get; }

        CompoundCommand Copy { get; }

        CompoundCommand CopyWSDLTo { get; }

        CompoundCommand CreateJobWSDL { get; }

        CompoundCommand Delete { get; }

        CompoundCommand DeleteVariables { get; }

        CompoundCommand Deny { get; }

        CompoundCommand DetachTab { get; }

        CompoundCommand EditItem { get; }

        /// <summary>
        /// ExpandAll is separate from Refresh and the tree-finding entries; handling one of them
        /// does not handle the others.
        /// </summary>
        CompoundCommand ExpandAll { get; }

        CompoundCommand ExploreData { get; }

        CompoundCommand Export { get; }

        CompoundCommand Filter { get; }

        CompoundCommand Find { get; }

        CompoundCommand FindInData { get; }

        /// <summary>
        /// Find, FindInData and FindInLeftPane are three distinct properties, so a view must work
        /// with the one it actually serves.
        /// </summary>
        CompoundCommand FindInLeftPane { get; }

        CompoundCommand Grant { get; }

        CompoundCommand GridSubmenu { get; }

        CompoundCommand Import { get; }

        CompoundCommand ImportFromRepositoryToManagementServer { get; }

        CompoundCommand Inherit { get; }

        CompoundCommand InsertNote { get; }

        CompoundCommand Lock { get; }

        CompoundCommand Membership { get; }

        CompoundCommand New { get; }

        CompoundCommand NewConnection { get; }

        CompoundCommand NewCustomDsnConnection { get; }

        /// <summary>
        /// Each New...Connection property is its own entry, one per kind of connection offered.
        /// </summary>
        CompoundCommand NewDomainOdbcDsnConnection { get; }

        CompoundCommand NewGarretraDsnConnection { get; }

        CompoundCommand NewODBCConnectionHome { get; }

        CompoundCommand NewVariableString { get; }

        CompoundCommand Open { get; }

        CompoundCommand OpenLog { get; }

        CompoundCommand Paste { get; }

        CompoundCommand Permissions { get; }

        CompoundCommand Print { get; }

        CompoundCommand ProfileData { get; }

        CompoundCommand ProfileTable { get; }

        CompoundCommand QueryTable { get; }

        CompoundCommand ReattachTab { get; }

        CompoundCommand Redo { get; }

        CompoundCommand Refresh { get; }

        CompoundCommand Remove { get; }

        CompoundCommand Rename { get; }

        CompoundCommand Run { get; }

        CompoundCommand Save { get; }

        CompoundCommand SaveAs { get; }

        CompoundCommand Stop { get; }

        CompoundCommand TestService { get; }

        CompoundCommand Undo { get; }

        CompoundCommand UnloadProcesses { get; }

        /// <summary>
        /// ZoomIn, ZoomOut and ZoomReset are three separate properties; a view that zooms has to
        /// handle each of them.
        /// </summary>
        CompoundCommand ZoomIn { get; }

        CompoundCommand ZoomOut { get; }

        CompoundCommand ZoomReset { get; }

        /// <summary>Binds the command's key gesture within the view (a UI element).</summary>
        void AddKeyBinding(object view, FendeVel.Framework.Commands.IVisualCommand command);

        /// <summary>Removes the key bindings of the command from the view.</summary>
        void RemoveKeyBinding(object view, FendeVel.Framework.Commands.IVisualCommand command);
    }
}
