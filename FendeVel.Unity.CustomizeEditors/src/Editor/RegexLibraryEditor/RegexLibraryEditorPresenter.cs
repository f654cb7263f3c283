using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Constants;
using FendeVel.Unity.Common.Editor;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Editor.RegexLibraryView;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Editor.RegexLibraryEditor
{
    /// <summary>
    /// Editor presenter for regular expression library files.
    /// Hosts the regular expression library view in the editor region.
    /// </summary>
    public partial class RegexLibraryEditorPresenter : AbstractQKBEditorPresenter
    {
        /// <summary>
        /// The regular expression library presenter which contains the manager and entity file 
        /// information
        /// </summary>
        private IRegexLibraryPresenter regPresenter;

        /// <summary>
        /// The regular expression library file view to be be displayed
        /// </summary>
        private IRegexLibraryEditorView view;

        /// <summary>
        /// Creates an instance of a new RegexLibraryEditorPresenter and 
        /// adds the library view to the editor region
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="container"></param>
        /// <param name="svcFolders"></param>
        /// <param name="svcIcon"></param>
        /// <param name="svcMessageBox"></param>
        /// <param name="mgrUndo"></param>
        public RegexLibraryEditorPresenter(IEntity entity
            , IUndoManager mgrUndo
            , ICustomizeCommands commands
            , IFoldersService svcFolders
            , IIconService svcIcon
            , IMessageBoxService svcMessageBox
            , IUnityContainer container, IRegexLibraryEditorView view, IRegexLibraryPresenter regPresenter)
            : base(entity, mgrUndo, commands, svcFolders, svcIcon, svcMessageBox, container)
        {
            //Get and set the edit view
            this.view = view;
            // Assigning EditorView attaches region manager, visibility handler and key bindings
            // through the base setter, so it must happen in this constructor.
            EditorView = view;
            this.regPresenter = regPresenter;
            // The library view is added to the shared editor region taken from the container.
            container.Resolve<IRegionManager>().Regions[RegionNames.EditorView].Add(this.regPresenter.View);

        }

        /// <summary>
        /// Empty, so Refresh only clears undo history and the stale flag in the base class.
        /// </summary>
        protected override void Refresh()
        {
        }
    }
}
