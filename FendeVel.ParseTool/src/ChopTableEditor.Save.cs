/*
 * Prompts for a chopper file name and descriptions, starting from the current ones, and saves the
 * chopper under them.
 */
namespace FendeVel.ParseTool
{
    public partial class ChopTableEditor
    {
        //=============================================================
        // SaveChopper()
        //
        // Saves the chopper under a name the user chooses
        //
        public void SaveChopper()
        {
            // These are copies, so a cancelled prompt leaves the fields untouched.
            string newFileName = fileName;
            string newFileDesc = fileDesc;
            string newFileLongDesc = fileLongDesc;
            if(!AskForFile(ref newFileName, ref newFileDesc, ref newFileLongDesc))
                return;

            if(FileSaveAs(newFileName, newFileDesc, newFileLongDesc))
                mainForm.SetText(mainForm.textBoxChopper, fileDesc, false);
        }
    }
}
