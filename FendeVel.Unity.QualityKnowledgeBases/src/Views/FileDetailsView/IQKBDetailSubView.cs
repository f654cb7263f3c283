/*
 * Shared detail subview contract: write-only commands, model, progress bar and find pane, the
 * underlying DataGrid, and row double-click and load events.
 */
using System;
using System.Windows.Controls;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView {

	public interface IQKBDetailSubView : ISelectionProvider {
		#region Exposes
		object Commands { set; }
		object Model { set; }
		object ProgressBarView { set; }
		DataGrid Grid { get; }
		object FindPane { set; }
		#endregion

		event EventHandler DoubleClickOnRow;
		event EventHandler Loaded;
	}
}
