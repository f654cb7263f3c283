using System.ComponentModel;
using FendeVel.Unity.Common.Views.PortletsContainerView;

namespace FendeVel.Unity.DatabaseConnection.Views
{
    /// <summary>The portlet that names a table, its schema and connection.</summary>
    public interface ITableIdentificationPorletPresenter : IPortletPresenter, INotifyPropertyChanged
    {
    }
}
