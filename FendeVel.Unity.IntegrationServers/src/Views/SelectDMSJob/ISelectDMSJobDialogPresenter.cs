using System.Collections.ObjectModel;

using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.IntegrationServers.Views.SelectDMSJob
{
	/// <summary>
	/// Dialog for picking a job or folder on a management server; it remembers the last folder.
	/// </summary>
	public interface ISelectDMSJobDialogPresenter : IAbstractDialogPresenter
	{
		string NameText { get; set; }
		IDMSPathEntity Folder { get; set; }
		string Type { get; set; }
		string Name { get; set; }
		PathURL Path { get; set; }
		ObservableCollection<IndentedFolderPM> FolderPMs { get; }
		ObservableCollection<IDMSPathEntity> EntitiesList { get; }
	}
}
