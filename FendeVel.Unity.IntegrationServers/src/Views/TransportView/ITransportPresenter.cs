/*
 * Contract for a change-notifying transport presenter. It holds repository entities, a current
 * IISEntity Server, a Servers collection and a tree model, and it can return the selected folder
 * or find an entity in the tree.
 */
#region Using Directives

using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common;
using System.Collections.ObjectModel;
using System.ComponentModel;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.TransportView
{
	public interface ITransportPresenter : INotifyPropertyChanged
	{
		IDMSEntity GetSelectedFolder();

		IList<IRepositoryEntity> RepositoryEntities
		{
			get;
			set;
		}

		IISEntity Server
		{
			get;
			set;
		}
		/// <summary>
		/// The setter replaces the whole read-only wrapper, because items cannot be added or
		/// removed through ReadOnlyObservableCollection.
		/// </summary>
		ReadOnlyObservableCollection<IISEntity> Servers
		{
			get;
			set;
		}
		void FindInTree(IDMSEntity entity);

		object View
		{
			get;
		}

		SingleServerTreeViewPM TreeModel
		{
			get;
		}
	}
}
