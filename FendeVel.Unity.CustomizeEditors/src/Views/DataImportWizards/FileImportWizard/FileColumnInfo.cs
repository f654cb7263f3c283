/*
 * Describes one fixed-width column. Its setters ignore bad input: an empty name, or a width
 * outside 1 to AbstractFileImporter.MAXFIELDLENGTH, leaves the previous value in place.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.FileImportWizard
{
    public class FileColumnInfo
    {
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = string.IsNullOrEmpty(value) ? name : value;
            }
        }
        private int width;
        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                // For example, setting 0 or 70000 keeps the old width, so a new instance given
                // only invalid widths stays at 0.
                width = value <= 0 || value > AbstractFileImporter.MAXFIELDLENGTH ? width : value;
            }
        }
    }
}
