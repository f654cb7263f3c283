namespace FendeVel.ParseTool
{
    /// <summary>
    /// A library file of the QKB vault: its file, its item name (shown to the user) and its long
    /// description.
    /// </summary>
    public class VaultFileInfo
    {
        public string fileName = "";
        public string fileDesc = "";
        public string fileLongDesc = "";
    }
}
