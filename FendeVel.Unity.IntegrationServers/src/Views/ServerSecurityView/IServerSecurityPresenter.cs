/*
 * Contract for a security presenter with a read-only View, Header and WPF Visibility. It
 * redeclares PropertyChanged with new, which hides the inherited event declaration.
 */
#region Using Directives


using System.ComponentModel;
using System.Windows;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ServerSecurityView
{
	public interface IServerSecurityPresenter : INotifyPropertyChanged
	{
		object View
		{
			get;
		}
		object Header
		{
			get;
		}
		System.Windows.Visibility Visibility
		{
			get;
		}

		new event PropertyChangedEventHandler PropertyChanged;
	}
}
