/*
 * View contract for the usage grid: write-only commands, usages, progress bar, searching and
 * action-menu flags, plus its DataGrid and row double-click and load events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.UsageView {

	public interface IUsageView : ISelectionProvider {
		object Commands { set; }
		object Usages { set; }
		object ProgressBarView { set; }
		DataGrid UsageDataGrid { get; }
		bool IsSearching { set; }
		bool IsActionMenuVisible { set; }

		event EventHandler DoubleClickOnRow;
		event EventHandler Loaded;
	}

}
