using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Base of the editors of a definition's library files (chopper, grammar, regexlibs,
    /// vocabularies): maps item names to files through the vault, and asks for the name of a new file.
    /// </summary>
    public abstract class QKBFileEditorBase
    {
        protected BlueFusionEdit blueFusionHelper;
        protected ParseToolForm mainForm;
        protected string lastError = "";

        public string LastError
        {
            get { return lastError; }
        }

        public ParseToolForm MainForm
        {
            set { mainForm = value; }
        }

        /// <summary>Fills the list with the vault's files of the editor's kind.</summary>
        protected abstract void GetVaultFile(VaultAccess vault, List<VaultFileInfo> allLibs);

        /// <summary>Tries to open the library named fileDesc for editing; any library can be by default.</summary>
        protected virtual bool CheckCanEdit(string fileDesc, out string errMsg)
        {
            errMsg = "";
            return true;
        }

        /// <summary>The file of the library whose item name is fileDesc; empty when the vault has none.</summary>
        protected string GetFileNameFromDesc(string fileDesc)
        {
            List<VaultFileInfo> allLibs = new List<VaultFileInfo>();
            GetVaultFile(new VaultAccess(), allLibs);
            foreach (VaultFileInfo info in allLibs)
            {
                if (String.Equals(info.fileDesc, fileDesc, StringComparison.OrdinalIgnoreCase))
                    return info.fileName;
            }
            return "";
        }

        /// <summary>
        /// Asks for the item name and description of a new library file; the file goes into the
        /// vault folder of the editor's kind. False when the user cancels.
        /// </summary>
        protected bool AskForFile(ref string fileName, ref string fileDesc, ref string fileLongDesc)
        {
            using (NewLibraryFileDlg dlg = new NewLibraryFileDlg())
            {
                dlg.ItemName = fileDesc;
                dlg.LongDescription = fileLongDesc;
                dlg.ExistingNames = ExistingNames();
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                fileDesc = dlg.ItemName;
                fileLongDesc = dlg.LongDescription;
                fileName = NewFileName(fileDesc);
                return true;
            }
        }

        /// <summary>The file a new library named itemName is saved to.</summary>
        protected string NewFileName(string itemName)
        {
            VaultItemTypes type = VaultItemTypes.ChopTable;
            if (this is GrammarEditor)
                type = VaultItemTypes.Grammar;
            else if (this is RegexlibEditor)
                type = VaultItemTypes.RegexLib;
            else if (this is VocabularyEditor)
                type = VaultItemTypes.Vocabulary;
            string file = DFHelpers.ItemNameToFileName(type, itemName, blueFusionHelper.GetQKBPath());
            DFHelpers.AddEncryptExtension(ref file);
            return file;
        }

        private List<string> ExistingNames()
        {
            List<VaultFileInfo> allLibs = new List<VaultFileInfo>();
            GetVaultFile(new VaultAccess(), allLibs);
            List<string> names = new List<string>();
            foreach (VaultFileInfo info in allLibs)
                names.Add(info.fileDesc);
            return names;
        }
    }
}
