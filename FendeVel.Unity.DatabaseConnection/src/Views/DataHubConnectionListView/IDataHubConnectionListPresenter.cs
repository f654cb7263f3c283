/*
 * A selectable DataHub connection list presenter that exposes a header and raises
 * ConnectionClicked.
 */
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.DatabaseConnection.Views.DataHubConnectionListView
{
	public interface IDataHubConnectionListPresenter : ISelectionProvider
	{
		IHeader Header { get; }
		event DefaultActionEventHandler ConnectionClicked;
	}
}
