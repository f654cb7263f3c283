/*
 * Phonetics editor presenter that passes the entity and services to the shared base, keeps the
 * editor view, and adds the phonetics presenter's view to the EditorView region during
 * construction. Refresh has no work to do here.
 */
using System.Windows;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Editor;

using FendeVel.Unity.CustomizeEditors.Commands;
using FendeVel.Unity.CustomizeEditors.Editor.PhoneticsView;

using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Regions;

namespace FendeVel.Unity.CustomizeEditors.Editor.PhoneticsEditor
{
	public partial class PhoneticsEditorPresenter : AbstractQKBEditorPresenter,
										   IEditorPresenter
	{
		private IPhoneticsEditorView view;
		private IPhoneticsPresenter pntPresenter;

		public PhoneticsEditorPresenter(IEntity entity, IUndoManager mgrUndo, ICustomizeCommands commands, IFoldersService svcFolders, IIconService svcIcon, IMessageBoxService svcMessageBox, IUnityContainer container, IPhoneticsEditorView view, IPhoneticsPresenter pntPresenter)
			: base(entity, mgrUndo, commands, svcFolders, svcIcon, svcMessageBox, container)
		{
			this.view = view;
			// Hands the same view to the base class through EditorView, while the private field
			// keeps it in its typed form.
			this.EditorView = view;
			
			// Stored before the region add below, which reads its View; the EditorView region must
			// already exist in the resolved region manager.
			this.pntPresenter = pntPresenter;
			
			//
			// Setup region
			//----------------------------------------------------------------------
			container.Resolve<IRegionManager>().Regions[RegionNames.EditorView].Add(this.pntPresenter.View);
		}

		#region Overrides

		/// <summary>
		/// The phonetics view is placed once in the constructor, so there is nothing to reload.
		/// </summary>
		protected override void Refresh()
		{
		}

		#endregion

	}
}
