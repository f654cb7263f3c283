using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Constants;
using FendeVel.Unity.Common.Editor;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Editor.VocabularyView;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Editor.VocabularyEditor
{
    /// <summary>
    /// Editor presenter for vocabulary files.
    /// Hosts the vocabulary view in the editor region.
    /// </summary>
    public partial class VocabularyEditorPresenter : AbstractQKBEditorPresenter
    {
        /// <summary>
        /// The vocabulary presenter which contains the manager and entity file 
        /// information
        /// </summary>
        private IVocabularyPresenter vblPresenter;

        /// <summary>
        /// The vocabulaty file view to be be displayed
        /// </summary>
        private IVocabularyEditorView view;

        /// <summary>
        /// Creates an instance of a new VocabularyEditorPresenter and 
        /// adds the vocabulary view to the editor region
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="container"></param>
        /// <param name="svcFolders"></param>
        /// <param name="svcIcon"></param>
        /// <param name="svcMessageBox"></param>
        /// <param name="mgrUndo"></param>
        public VocabularyEditorPresenter(IEntity entity
            , IUndoManager mgrUndo
            , ICustomizeCommands commands
            , IFoldersService svcFolders
            , IIconService svcIcon
            , IMessageBoxService svcMessageBox
            , IUnityContainer container, IVocabularyEditorView view, IVocabularyPresenter vblPresenter)
            : base(entity, mgrUndo, commands, svcFolders, svcIcon, svcMessageBox, container)
        {
            //Get and set the edit view
            this.view = view;
            // Assigning EditorView attaches region manager, visibility handler and key bindings
            // through the base setter, so it must happen in this constructor.
            EditorView = view;
            this.vblPresenter = vblPresenter;
            // The vocabulary view is added to the shared editor region taken from the container.
            container.Resolve<IRegionManager>().Regions[RegionNames.EditorView].Add(this.vblPresenter.View);

        }

        /// <summary>
        /// Empty, so Refresh only clears undo history and the stale flag in the base class.
        /// </summary>
        protected override void Refresh()
        {
        }
    }
}
