/*
 * Wraps a table identification view as a portlet placed on the left side, with its header text
 * taken from the project resources. The constructor stores the view and passes the entity to it as
 * Model only when it is an ITable. Any other entity leaves the view without a model.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using FendeVel.Unity.Common.Views.PortletsContainerView;

namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
	public class TableIdentificationPortletPresenter : ITableIdentificationPorletPresenter
	{
		private ITable _table;

		public TableIdentificationPortletPresenter(ITableIdentificationPortletView view, IEntity entity)
		{
			this.Header = DatabaseConnection.Properties.Resources.TableIdentificationPortletPresenterHeaderName;
			this.View = view;
			this._table = entity as ITable;

			if (_table != null)
			{
				view.Model = _table;
			}
		}
		
		public PortletsContainerSide Side
		{
			get
			{
				return PortletsContainerSide.Left;
			}
		}

		public object Header
		{
			get;
			private set;
		}

		public object View
		{
			get;
			private set;
		}

		#region INotifyPropertyChanged Members

		 public event PropertyChangedEventHandler PropertyChanged;

		 #endregion
	}
}
