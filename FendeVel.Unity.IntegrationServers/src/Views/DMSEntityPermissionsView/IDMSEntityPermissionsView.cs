using System;
using System.Collections;

using FendeVel.Unity.Common;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityPermissionsView
{
	/// <summary>
	/// Raises SelectionChanged so the presenter can follow which permission rows are selected.
	/// </summary>
	public interface IDMSEntityPermissionsView
	{
		#region Events / Delegates
		event EventHandler ViewLoaded;
		event EventHandler<SelectionEventArgs> SelectionChanged;
		#endregion

		#region Properties

		object Model { get; set; }

		/// <summary>
		/// Property for obtaining the selected items in the view
		/// </summary>
		IList SelectedItems { get; }
		#endregion Properties
	}
}
