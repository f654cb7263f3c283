// Stand-in for the maker's COM vault dialog: opening an item picks a file under RootFolder with the
// standard open-file dialog; removing an item deletes its file.
using System;
using System.IO;
using System.Windows.Forms;

namespace dfgDialogsCOMLib
{
    public enum VaultItemTypes
    {
        VLT_FILE = 0,
        vaultProfileReport = 4
    }

    public interface IVaultDialog
    {
        string RootFolder { get; set; }
        string MessageBoxTitle { get; set; }
        string HelpFileName { get; set; }
        string ItemName { get; set; }
        string FileName { get; }
        bool ShowOpenDialog(VaultItemTypes itemType);
        bool RemoveVaultFile(string fileName, ref string errMsg);
    }

    public interface VaultDialog : IVaultDialog
    {
    }

    public class VaultDialogClass : VaultDialog
    {
        public string RootFolder { get; set; } = "";
        public string MessageBoxTitle { get; set; } = "";
        public string HelpFileName { get; set; } = "";
        public string ItemName { get; set; } = "";
        public string FileName { get; private set; } = "";

        public bool ShowOpenDialog(VaultItemTypes itemType)
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.Title = MessageBoxTitle;
                if (Directory.Exists(RootFolder))
                    dlg.InitialDirectory = RootFolder;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                FileName = dlg.FileName;
                ItemName = Path.GetFileNameWithoutExtension(dlg.FileName);
                return true;
            }
        }

        public bool RemoveVaultFile(string fileName, ref string errMsg)
        {
            try
            {
                if (File.Exists(fileName))
                    File.Delete(fileName);
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }
    }
}
