using System.Collections.Generic;

namespace FendeVel.Platform
{
    public partial class RepositoryAdministrator
    {
        /// <summary>The default repository's name and connect string; false when none is set.</summary>
        public bool GetDefaultRepository(out string name, out string connectString)
        {
            return DFExports.GetDefaultRepository(out name, out connectString);
        }

        /// <summary>The repositories known to this machine (the default one, when set).</summary>
        public bool GetRepositoryList(List<ReposInfo> repositories, out string errMsg)
        {
            errMsg = "";
            string name, connectString;
            if (GetDefaultRepository(out name, out connectString))
            {
                ReposInfo info = new ReposInfo();
                info.Name = name;
                info.ConnectString = connectString;
                info.IsDefault = true;
                repositories.Add(info);
            }
            return true;
        }

        private unsafe void Cleanup()
        {
            if (mReposAdmin != null)
            {
                DFExports.DeleteRepositoryAdmin(mReposAdmin);
                mReposAdmin = null;
            }
        }
    }
}
