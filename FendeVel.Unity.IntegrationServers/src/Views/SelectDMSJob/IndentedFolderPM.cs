/*
 * List row model for a folder path paired with a DMS entity. It supplies the icon, display name
 * and indent margin a folder row needs. Equals matches it against another row, a path entity or a
 * bare PathURL by comparing paths.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Repository;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace FendeVel.Unity.IntegrationServers.Views.SelectDMSJob
{
	public class IndentedFolderPM
	{
		private PathURL _url;
		private IDMSEntity _dmsEntity;

		public IndentedFolderPM(PathURL url, IDMSEntity dmsEntity)
		{
			_url = url;
			_dmsEntity = dmsEntity;
		}

		public ImageSource Icon
		{
			get
			{
				// Root paths get the server icon. Other paths containing a slash get the folder
				// icon, and paths without a slash get the required-folder icon.
				if (_url.IsRootFolderPathURL())
					return SelectDMSJobDialogPresenter.ServerIcon;
				else if (_url.Path.Contains('/'))
					return SelectDMSJobDialogPresenter.FolderIcon;

				return SelectDMSJobDialogPresenter.RequiredFolderIcon;
			}
		}

		public string Name
		{
			get
			{
				// A root path shows its repository name; any other path shows its object name.
				if (!_url.IsRootFolderPathURL())
					return _url.GetObjectName();
				else
					return _url.RepositoryName;
			}
		}

		public PathURL Path
		{
			get
			{
				return _url;
			}
		}

		public IDMSEntity DMSEntity
		{
			get
			{
				return _dmsEntity;
			}
		}

		public Thickness IndentMargin
		{
			get;
			set;
		}

		public override string ToString()
		{
			return _url.ToString();
		}

		/// <summary>
		/// Declared with new, so it takes effect only when called through an IndentedFolderPM
		/// reference. Each branch compares paths with PathURL's == operator.
		/// </summary>
		public new bool Equals(object it)
		{
			if (it is IndentedFolderPM)
				return (_url == ((IndentedFolderPM)it)._url);
			else if (it is IDMSPathEntity)
				return (_url == ((IDMSPathEntity)it).Path);
			else if (it is PathURL)
				return (_url == (PathURL)it);

			return false;
		}
	}
}
