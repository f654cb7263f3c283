/*
 * Holds the commands of the management server tree and the state they act on. In the root tree
 * node shown elsewhere, the selection handler sets SelectedItems to a list of zero or one entity.
 * The activation handler sets IsActive and RefreshActive to the same value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Commands
{
	/// <summary>
	/// The management server commands shown for the items selected in the server tree.
	/// </summary>
	public interface IManagementServerCommands : INotifyPropertyChanged, IDisposable
	{
		object View { get; set; }
		VisualCommand RefreshCmd { get; }
		VisualCommand UnloadProcessesCmd { get; }
		VisualCommand FindInLeftPaneCmd { get; }
		VisualCommand RunCmd { get; }
		VisualCommand TestServiceCmd { get; }
		VisualCommand CreateJobWSDLCmd { get; }
		VisualCommand CopyWSDLToCmd { get; }
		VisualCommand DeleteCmd { get; }
		VisualCommand ExportAsFileCmd { get; }
		VisualCommand ExportToRepositoryCmd { get; }
		VisualCommand ImportFromFileCmd { get; }
		VisualCommand ImportFromRepositoryCmd { get; }
		VisualCommand ExpandAllCmd { get; }
		/// <summary>
		/// Write-only, so callers replace the whole selection rather than editing it.
		/// </summary>
		List<IDMSEntity> SelectedItems { set; }
		bool IsActive { set; }
		/// <summary>
		/// Kept apart from IsActive, although the root node sets both together.
		/// </summary>
		bool RefreshActive { set; }
	}
}
