/*
 * Lets the grammar editor save under a new name: it asks through AskForFile, passes the answers to
 * FileSaveAs, and only on success shows fileDesc in the main form's grammar box.
 */
namespace FendeVel.ParseTool
{
    public partial class GrammarEditor
    {
        /// <summary>
        /// Saves the grammar under a name the user chooses.
        /// </summary>
        public void SaveGrammar()
        {
            string newFileName = fileName;
            string newFileDesc = fileDesc;
            string newFileLongDesc = fileLongDesc;
            if (!AskForFile(ref newFileName, ref newFileDesc, ref newFileLongDesc))
                return;

            if (FileSaveAs(newFileName, newFileDesc, newFileLongDesc))
                mainForm.SetText(mainForm.textBoxGrammar, fileDesc, false);
        }
    }
}
