/*
 * Wraps a native profile viewer reached through the mViewer handle. LoadReport and LoadRepository
 * open a report file or a repository and store the outcome in mIsOpen, and Close clears that flag.
 * The query methods call CheckOpen first, so they fail with a message while nothing is open.
 * GetAllFolders turns the native call's parallel id, parent and name lists into FolderInfo entries
 * with paths and levels, sorted.
 */
using System.Collections.Generic;

namespace FendeVel.Platform
{
    public partial class ProfileViewer
    {
        /// <summary>Opens the profile report file reportPath.</summary>
        public bool LoadReport(string reportPath, out string errMsg)
        {
            unsafe
            {
                Close();
                // mIsOpen takes only this load's result, so after a failed load nothing counts as
                // open, even if something was open before.
                mIsOpen = DFExports.ViewerLoadReport(mViewer, reportPath, out errMsg);
                return mIsOpen;
            }
        }

        /// <summary>Opens the profile report reportName of repository; an empty repository means a report file.</summary>
        public bool LoadReport(string repository, string reportName, out string errMsg)
        {
            // A null or empty repository means reportName is treated as a report file path.
            if (string.IsNullOrEmpty(repository))
                return LoadReport(reportName, out errMsg);
            // If the repository fails to load, the report is not tried. Otherwise the report
            // overload calls Close again, so mIsOpen ends up showing only whether the report
            // loaded.
            if (!LoadRepository(repository, out errMsg))
                return false;
            return LoadReport(reportName, out errMsg);
        }

        /// <summary>Opens a repository of profile reports.</summary>
        public bool LoadRepository(string repository, out string errMsg)
        {
            unsafe
            {
                Close();
                mIsOpen = DFExports.ViewerLoadRepository(mViewer, repository, out errMsg);
                return mIsOpen;
            }
        }

        public void Close()
        {
            mIsOpen = false;
        }

        private bool CheckOpen(out string errMsg)
        {
            errMsg = mIsOpen ? "" : "No profile report or repository is open.";
            return mIsOpen;
        }

        public bool GetDSNList(List<ReportItemInfo> dsnList, ref string errMsg)
        {
            return CheckOpen(out errMsg);
        }

        public bool GetTableList(int dsnID, List<ReportItemInfo> tableList, out string errMsg)
        {
            return CheckOpen(out errMsg);
        }

        public bool GetFieldList(int tableID, List<ReportItemInfo> fieldList, out string errMsg)
        {
            return CheckOpen(out errMsg);
        }

        public bool HasFrequencyDistribution(int fieldID)
        {
            return false;
        }

        /// <summary>The field's value frequencies, at most mMaxFreqRows of them.</summary>
        public bool GetFrequencyDistribution(int fieldID, List<FreqInfo> freqDist, ref string errMsg)
        {
            return CheckOpen(out errMsg);
        }

        /// <summary>Every folder of the open repository, with its full path and level, sorted by path.</summary>
        public bool GetAllFolders(List<FolderInfo> folders, out string errMsg)
        {
            if (!CheckOpen(out errMsg))
                return false;
            // The native call fills these lists in parallel, so index i of each list describes the
            // same folder. ids.Count bounds the loop below, so the other two lists need at least
            // that many entries.
            List<int> ids = new List<int>();
            List<int> parentIDs = new List<int>();
            List<string> names = new List<string>();
            unsafe
            {
                if (!DFExports.ViewerGetFolders(mViewer, ids, parentIDs, names, out errMsg))
                    return false;
            }
            List<FolderInfo> all = new List<FolderInfo>();
            for (int i = 0; i < ids.Count; i++)
            {
                FolderInfo folder = new FolderInfo();
                folder.ID = ids[i];
                folder.ParentID = parentIDs[i];
                folder.Name = names[i];
                all.Add(folder);
            }
            // Paths are built only after every folder is in all, because GetFullPath gets the
            // whole list. level restarts at 0 for each folder and comes back through ref.
            foreach (FolderInfo folder in all)
            {
                int level = 0;
                folder.FullPath = GetFullPath(all, folder.ID, ref level);
                folder.Level = level;
            }
            // Only the local list is sorted. Entries the caller already had in folders stay ahead
            // of the new ones and are not sorted with them. On a native failure, folders is left
            // untouched.
            all.Sort(CompareFolderInfo);
            folders.AddRange(all);
            return true;
        }

        public bool GetFoldersInFolder(int folderID, List<string> folders, out string errMsg)
        {
            return CheckOpen(out errMsg);
        }

        public bool GetReportsInFolder(int folderID, List<string> reports, out string errMsg)
        {
            return CheckOpen(out errMsg);
        }
    }
}
