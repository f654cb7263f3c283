/*
 * Presents a chop-table editor by placing a separately supplied chop-table presenter's view into
 * the shared editor region. The base editor presenter receives the entity, undo manager, commands
 * and services. Saving and reading or writing the modifier throw NotSupportedException, and
 * refreshing does nothing. This editor therefore offers no save path of its own.
 */
using System;
using System.ComponentModel;
using System.Windows;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.CustomizeEditors.Commands;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Editor.Commands;
using FendeVel.Unity.CustomizeEditors.Editor.ChopTableView;
using FendeVel.Unity.QualityKnowledgeBases.Editor;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Editor.ChopTableEditor
{
    public class ChopTableEditorPresenter : AbstractQKBEditorPresenter
    {
        private IChopTablePresenter chpTblPresenter;

        private IChopTableEditorView view;
 
        public ChopTableEditorPresenter(IEntity entity,
            IUndoManager mgrUndo, ICustomizeCommands commands,
            IFoldersService svcFolders, IIconService svcIcon, IMessageBoxService svcMessageBox,
            IUnityContainer container, IChopTableEditorView view, IChopTablePresenter chpTblPresenter)
            : base(entity, mgrUndo, commands, svcFolders, svcIcon, svcMessageBox, container)
		{
			this.view = view;
			// The view is kept in a field and also handed to the base class through EditorView.
			EditorView = view;
            this.chpTblPresenter = chpTblPresenter;

            // The container's IRegionManager must already hold a region named
            // RegionNames.EditorView so the chop-table view can be added to it. Construction is
            // the only place this view gets placed.
            IRegionManager regMgr = this.container.Resolve<IRegionManager>();
            regMgr.Regions[RegionNames.EditorView].Add(this.chpTblPresenter.View);
        }

        #region IEditorPresenter members

        protected override bool Save(IEntity entity)
        {
            throw new NotSupportedException();
        }
        
        protected override void Refresh()
        {
            ;
        }

        #endregion IEditorPresenter members

        protected override void SetModifier(string modifier)
        {
            throw new NotSupportedException();
        }

        protected override string GetModifier()
        {
            throw new NotSupportedException();
        }
    }
}
