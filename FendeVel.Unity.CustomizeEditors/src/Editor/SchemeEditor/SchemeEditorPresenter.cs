/*
 * Scheme editor presenter that delegates its content to a scheme presenter. The constructor points
 * that presenter at the entity and subscribes to its dirty notifications. It then resolves a menu
 * and a toolbar whose Model is this presenter and adds them, together with the scheme view, to the
 * editor regions. Save, the close check and disposal are forwarded to the scheme presenter, and
 * its dirty flag is mirrored into Changed.
 */
using System;
using System.Windows;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Editor;
using FendeVel.Unity.Common.Context;

using FendeVel.Unity.CustomizeEditors.Commands;

using FendeVel.Unity.CustomizeEditors.Views.SchemeView;
using FendeVel.Unity.CustomizeEditors.Editor.SchemeEditor;

using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Regions;

namespace FendeVel.Unity.CustomizeEditors.Editor.SchemeEditor
{
	public partial class SchemeEditorPresenter : AbstractQKBEditorPresenter,
										 IEditorPresenter
	{
		private ISchemeEditorView view;
		private ISchemePresenter shmPresenter;
		private SchemeToolBar seTooBar;
		private SchemeMenu seMenu;

		#region Public Properties

		/// <summary>
		/// Holds the shared commands object passed to the constructor; the menu and toolbar receive
		/// this presenter as their Model.
		/// </summary>
		public ICustomizeCommands Commands { get; private set; }
		
		#endregion

		#region Ctor

		public SchemeEditorPresenter(IEntity entity
			                         , IUndoManager mgrUndo
			                         , ICustomizeCommands commands
									 , IFoldersService svcFolders
									 , IIconService svcIcon
									 , IMessageBoxService svcMessageBox
									 , IUnityContainer container
									 , ISchemeEditorView view
			                         , ISchemePresenter shmPresenter)
			: base(entity, mgrUndo, commands, svcFolders, svcIcon, svcMessageBox, container)
		{
			this.view = view;
			this.EditorView = view;

			this.Commands = commands;
			this.shmPresenter = shmPresenter;
			// The entity is assigned before DirtyChanged is subscribed, so a dirty change raised
			// while taking the entity does not reach Changed.
			this.shmPresenter.ActiveItem = entity;

			this.shmPresenter.DirtyChanged += OnDirtyChanged;
			
			IRegionManager regManager = this.container.Resolve<IRegionManager>();

			this.seMenu = this.container.Resolve<SchemeMenu>();
			// Model is set before the menu joins its region, so the menu already has this
			// presenter when it is shown.
			this.seMenu.Model = this;
			regManager.Regions[RegionNames.EditorMenu].Add(this.seMenu);
			
			this.seTooBar = this.container.Resolve<SchemeToolBar>();
			this.seTooBar.Model = this;
			regManager.Regions[RegionNames.EditorToolBar].Add(this.seTooBar);
						
			regManager.Regions[RegionNames.EditorView].Add(this.shmPresenter.View);
			
			//Composite don't unregister undo/redo.
			commands.Undo.UnregisterCommand(UndoManager.UndoCommand);
			commands.Redo.UnregisterCommand(UndoManager.RedoCommand);
		}

		#endregion

		private void OnDirtyChanged(object sender, EventArgs e)
		{
			// The dirty flag arrives as the sender, boxed as a bool; a sender of any other type
			// throws InvalidCastException here.
			this.Changed = (bool)sender;
		}

		#region Overrides

		/// <summary>
		/// The scheme presenter is asked first, and the base check runs only if it agrees.
		/// </summary>
		public override bool CanClose()
		{
			bool canClose = this.shmPresenter.CanClose();

			if (canClose)
			{
				canClose = base.CanClose();
			}

			return canClose;
		}

		protected override bool Save(IEntity entity)
		{
			// The entity argument is ignored; the result is whatever the scheme presenter's Save
			// returns.
			return this.shmPresenter.Save();
		}

		protected override void Refresh()
		{
		}

		public override void Dispose()
		{
			// Base disposal runs before the scheme presenter is disposed.
			base.Dispose();

			this.shmPresenter.Dispose();
		}

		#endregion
	}
}
