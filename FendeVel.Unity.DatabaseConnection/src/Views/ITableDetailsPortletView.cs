/*
 * A table-details portlet view holds its ITableDetailsPortletModel.
 */
using FendeVel.Unity.DatabaseConnection.Models;

namespace FendeVel.Unity.DatabaseConnection.Views
{
	public interface ITableDetailsPortletView
	{
		ITableDetailsPortletModel Model { get; set; }
	}
}
