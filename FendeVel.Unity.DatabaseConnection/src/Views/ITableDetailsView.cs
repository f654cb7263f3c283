/*
 * A table details view holds a model object and raises DefaultAction.
 */
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Views
{
	public interface ITableDetailsView
	{
		object Model { get; set; }

		event DefaultActionEventHandler DefaultAction;
	}
}
