/*
 * Builds every shared command of the studio in one constructor and hands them out as read-only
 * properties. Create makes each command from a display text, an action icon file name resolved
 * through IIconService, a tool tip and an optional key gesture. The texts come either from
 * literals or from the Resources class. Every command starts enabled, since CompoundCommand
 * defaults IsEnabled to true. AddKeyBinding and RemoveKeyBinding attach or detach a command's key
 * gesture on a view, so the gesture works while focus is inside that view.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using FendeVel.Unity.Common.Properties;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.Common.Commands
{
    /// <summary>
    /// The studio's shared commands, one instance for the whole studio (registered by the start), with their
    /// texts, action icons, tool tips and key gestures.
    /// </summary>
    public class Commands : ICommands
    {
        /// <summary>
        /// Only Create reads this field, and the constructor assigns it before the first Create
        /// call. It may be null.
        /// </summary>
        private readonly IIconService icons;

        public Commands(IIconService icons)
        {
            this.icons = icons;
            // Literal texts stay English whatever the UI culture, and the same string doubles as
            // the tool tip.
            AddNote = Create("Add Note", "AddNote16.png", "Add Note", null);
            ClearAllVariables = Create("Clear All Variables", "ClearAll16.png", "Clear All Variables", null);
            // Resource texts are read once at construction. A later change of UI culture leaves
            // Text and ToolTip as they were unless they are set again.
            ClearCachedCredentials = Create(Resources.CommandsClearCachedCredentialsText, "CredentialsClear16.png", Resources.CommandsClearCachedCredentialsText, null);
            ClearVariables = Create("Clear Variables", "ValueNull16.png", "Clear Variables", null);
            // Building a command binds no key. A gesture set here only takes effect on a view
            // after AddKeyBinding is called for that view and command.
            Close = Create("Close", "Close16.png", "Close", new KeyGesture(Key.F4, ModifierKeys.Control));
            ContextHelp = Create(Resources.CommandsContextHelpText, "Help16.png", Resources.CommandsContextHelpText, new KeyGesture(Key.F1));
            Copy = Create("Copy", "Copy16.png", "Copy", new KeyGesture(Key.C, ModifierKeys.Control));
            // CopyWSDLTo reuses the SaveAs16.png icon of SaveAs, and Import16.png is likewise
            // shared by Import and ImportFromRepositoryToManagementServer.
            CopyWSDLTo = Create("Copy WSDL To", "SaveAs16.png", "Copy WSDL To", null);
            CreateJobWSDL = Create("Create Job WSDL", "WSDL16.png", "Create Job WSDL", null);
            // Delete takes the bare Delete key. Once bound on a view, it fires on that key
            // whenever focus is inside the view and the command can execute.
            Delete = Create(Resources.CommandsDeleteText, "Delete16.png", Resources.CommandsDeleteToolTip, new KeyGesture(Key.Delete));
            DeleteVariables = Create("Delete Variables", "VariableDelete16.png", "Delete Variables", null);
            Deny = Create("Deny", "PermissionDeny16.png", "Deny", null);
            DetachTab = Create("Detach Tab", "DetachTab16.png", "Detach Tab", null);
            EditItem = Create(Resources.CommandsEditItemText, "Edit16.png", Resources.CommandsEditItemToolTip, null);
            ExpandAll = Create("Expand All", "ExpandAll16.png", "Expand All", null);
            ExploreData = Create(Resources.CommandsExploreDataText, "ExplorationNew16.png", Resources.CommandsExploreDataToolTip, null);
            Export = Create("Export", "Export16.png", "Export", null);
            Filter = Create(Resources.CommandsFilterText, "Filter16.png", Resources.CommandsFilterToolTip, null);
            Find = Create("Find", "Find16.png", "Find", new KeyGesture(Key.F, ModifierKeys.Control));
            // FindInData and FindInLeftPane share FindIn16.png, so in menus they differ only by
            // text.
            FindInData = Create(Resources.CommandsFindInDataText, "FindIn16.png", Resources.CommandsFindInDataTooltip, null);
            FindInLeftPane = Create("Find In Left Pane", "FindIn16.png", "Find In Left Pane", null);
            Grant = Create("Grant", "PermissionGrant16.png", "Grant", null);
            GridSubmenu = Create("Grid Submenu", "GridSubmenu16.png", "Grid Submenu", null);
            Import = Create("Import", "Import16.png", "Import", null);
            ImportFromRepositoryToManagementServer = Create("Import From Repository To Management Server", "Import16.png", "Import From Repository To Management Server", null);
            Inherit = Create("Inherit", "PermissionInherit16.png", "Inherit", null);
            InsertNote = Create("Insert Note", "InsertNote16.png", "Insert Note", null);
            Lock = Create("Lock", "Lock16.png", "Lock", null);
            Membership = Create("Membership", "Membership16.png", "Membership", null);
            // New, NewConnection and the DSN and ODBC variants are separate commands, and only New
            // carries Ctrl+N.
            New = Create(Resources.CommandsNewText, "New16.png", Resources.CommandsNewToolTip, new KeyGesture(Key.N, ModifierKeys.Control));
            NewConnection = Create(Resources.CommandsNewConnection, "DatabaseNew16.png", Resources.CommandsNewConnection, null);
            NewCustomDsnConnection = Create(Resources.ConnNewCustomDsnMenuText, "DatabaseTKTSNew16.png", Resources.ConnNewCustomDsnMenuText, null);
            NewDomainOdbcDsnConnection = Create(Resources.ConnNewDomainOdbcDsnMenuText, "DatabaseODBCDomainNew16.png", Resources.ConnNewDomainOdbcDsnMenuText, null);
            NewGarretraDsnConnection = Create(Resources.ConnNewGarretraDsnMenuText, "DatabaseGARRETRANew16.png", Resources.ConnNewGarretraDsnMenuText, null);
            NewODBCConnectionHome = Create(Resources.CommandsNewODBCConnectionText, "DatabaseODBCNew16.png", Resources.CommandsNewODBCConnectionToolTip, null);
            NewVariableString = Create("New Variable String", "VariableNew16.png", "New Variable String", null);
            Open = Create(Resources.CommandsOpenText, "Open16.png", Resources.CommandsOpenToolTip, new KeyGesture(Key.O, ModifierKeys.Control));
            OpenLog = Create("Open Log", "Log16.png", "Open Log", null);
            Paste = Create("Paste", "Paste16.png", "Paste", new KeyGesture(Key.V, ModifierKeys.Control));
            Permissions = Create("Permissions", "Permissions16.png", "Permissions", null);
            Print = Create(Resources.CommandsPrintText, "Print16.png", Resources.CommandsPrintToolTip, new KeyGesture(Key.P, ModifierKeys.Control));
            ProfileData = Create("Profile Data", "Profile16.png", "Profile Data", null);
            // ProfileData and ProfileTable share Profile16.png but have separate texts and tool
            // tips.
            ProfileTable = Create(Resources.CommandsProfileTableText, "Profile16.png", Resources.CommandsProfileTableToolTip, null);
            QueryTable = Create(Resources.CommandsQueryTableText, "QueryNew16.png", Resources.CommandsQueryTableToolTip, null);
            ReattachTab = Create("Reattach Tab", "ReattachTab16.png", "Reattach Tab", null);
            Redo = Create("Redo", "Redo16.png", "Redo", new KeyGesture(Key.Y, ModifierKeys.Control));
            // Refresh has plain F5 while Run has Ctrl+F5, so the two gestures differ only by the
            // Ctrl modifier.
            Refresh = Create(Resources.CommandsRefreshText, "Refresh16.png", Resources.CommandsRefreshToolTip, new KeyGesture(Key.F5));
            Remove = Create("Remove", "Remove16.png", "Remove", null);
            Rename = Create("Rename", "Rename16.png", "Rename", new KeyGesture(Key.F2));
            Run = Create("Run", "Run16.png", "Run", new KeyGesture(Key.F5, ModifierKeys.Control));
            Save = Create("Save", "Save16.png", "Save", new KeyGesture(Key.S, ModifierKeys.Control));
            SaveAs = Create("Save As", "SaveAs16.png", "Save As", null);
            Stop = Create("Stop", "Stop16.png", "Stop", null);
            TestService = Create("Test Service", "Test16.png", "Test Service", null);
            Undo = Create("Undo", "Undo16.png", "Undo", new KeyGesture(Key.Z, ModifierKeys.Control));
            UnloadProcesses = Create("Unload Processes", "ProcessUnload16.png", "Unload Processes", null);
            // OemPlus and OemMinus are the main keyboard's plus and minus keys, not the numeric
            // keypad's Add and Subtract. Ctrl with the keypad keys therefore does not zoom.
            ZoomIn = Create("Zoom In", "ZoomIn16.png", "Zoom In", new KeyGesture(Key.OemPlus, ModifierKeys.Control));
            ZoomOut = Create("Zoom Out", "ZoomOut16.png", "Zoom Out", new KeyGesture(Key.OemMinus, ModifierKeys.Control));
            // D0 is the 0 on the main keyboard row; NumPad0 is a different key and is not bound.
            ZoomReset = Create("Zoom Reset", "ZoomReset16.png", "Zoom Reset", new KeyGesture(Key.D0, ModifierKeys.Control));
        }

        /// <summary>
        /// The private setters are used only in the constructor, so each property keeps the same
        /// instance for the life of this object. Views can therefore register with it once.
        /// </summary>
        public CompoundCommand AddNote { get; private set; }

        public CompoundCommand ClearAllVariables { get; private set; }

        public CompoundCommand ClearCachedCredentials { get; private set; }

        public CompoundCommand ClearVariables { get; private set; }

        public CompoundCommand Close { get; private set; }

        public CompoundCommand ContextHelp { get; private set; }

        public CompoundCommand Copy { get; private set; }

        public CompoundCommand CopyWSDLTo { get; private set; }

        public CompoundCommand CreateJobWSDL { get; private set; }

        public CompoundCommand Delete { get; private set; }

        public CompoundCommand DeleteVariables { get; private set; }

        public CompoundCommand Deny { get; private set; }

        public CompoundCommand DetachTab { get; private set; }

        public CompoundCommand EditItem { get; private set; }

        public CompoundCommand ExpandAll { get; private set; }

        public CompoundCommand ExploreData { get; private set; }

        public CompoundCommand Export { get; private set; }

        public CompoundCommand Filter { get; private set; }

        public CompoundCommand Find { get; private set; }

        public CompoundCommand FindInData { get; private set; }

        public CompoundCommand FindInLeftPane { get; private set; }

        public CompoundCommand Grant { get; private set; }

        public CompoundCommand GridSubmenu { get; private set; }

        public CompoundCommand Import { get; private set; }

        public CompoundCommand ImportFromRepositoryToManagementServer { get; private set; }

        public CompoundCommand Inherit { get; private set; }

        public CompoundCommand InsertNote { get; private set; }

        public CompoundCommand Lock { get; private set; }

        public CompoundCommand Membership { get; private set; }

        public CompoundCommand New { get; private set; }

        public CompoundCommand NewConnection { get; private set; }

        public CompoundCommand NewCustomDsnConnection { get; private set; }

        public CompoundCommand NewDomainOdbcDsnConnection { get; private set; }

        public CompoundCommand NewGarretraDsnConnection { get; private set; }

        public CompoundCommand NewODBCConnectionHome { get; private set; }

        public CompoundCommand NewVariableString { get; private set; }

        public CompoundCommand Open { get; private set; }

        public CompoundCommand OpenLog { get; private set; }

        public CompoundCommand Paste { get; private set; }

        public CompoundCommand Permissions { get; private set; }

        public CompoundCommand Print { get; private set; }

        public CompoundCommand ProfileData { get; private set; }

        public CompoundCommand ProfileTable { get; private set; }

        public CompoundCommand QueryTable { get; private set; }

        public CompoundCommand ReattachTab { get; private set; }

        public CompoundCommand Redo { get; private set; }

        public CompoundCommand Refresh { get; private set; }

        public CompoundCommand Remove { get; private set; }

        public CompoundCommand Rename { get; private set; }

        public CompoundCommand Run { get; private set; }

        public CompoundCommand Save { get; private set; }

        public CompoundCommand SaveAs { get; private set; }

        public CompoundCommand Stop { get; private set; }

        public CompoundCommand TestService { get; private set; }

        public CompoundCommand Undo { get; private set; }

        public CompoundCommand UnloadProcesses { get; private set; }

        public CompoundCommand ZoomIn { get; private set; }

        public CompoundCommand ZoomOut { get; private set; }

        public CompoundCommand ZoomReset { get; private set; }

        /// <summary>
        /// Does nothing for a view that is not a UIElement, a null command, or a command without a
        /// key gesture. Each call adds a new KeyBinding, so calling it twice for the same pair
        /// binds the gesture twice. RemoveKeyBinding clears all such bindings.
        /// </summary>
        public void AddKeyBinding(object view, FendeVel.Framework.Commands.IVisualCommand command)
        {
            var element = view as UIElement;
            if (element == null || command == null || command.KeyGesture == null) return;
            // The KeyBinding routes the key press to the command. For a CompoundCommand,
            // CanExecute also checks IsEnabled, so a disabled command ignores the key.
            element.InputBindings.Add(new KeyBinding(command, command.KeyGesture));
        }

        /// <summary>
        /// Bindings are matched by reference to command, so only bindings made with this same
        /// instance are removed. A view that is not a UIElement, or a null command, is ignored.
        /// </summary>
        public void RemoveKeyBinding(object view, FendeVel.Framework.Commands.IVisualCommand command)
        {
            var element = view as UIElement;
            if (element == null || command == null) return;
            // ToList copies the matches first, because removing from InputBindings while
            // enumerating it would throw.
            foreach (InputBinding binding in element.InputBindings.Cast<InputBinding>().Where(b => b.Command == command).ToList())
            {
                element.InputBindings.Remove(binding);
            }
        }

        /// <summary>
        /// keyGesture may be null for commands without a shortcut. icon is a file name handed to
        /// GetActionIcon, and with no icon service the command gets a null icon.
        /// </summary>
        private CompoundCommand Create(string text, string icon, string toolTip, KeyGesture keyGesture)
        {
            return new CompoundCommand(text, icons == null ? null : icons.GetActionIcon(icon), toolTip, keyGesture);
        }
    }
}
