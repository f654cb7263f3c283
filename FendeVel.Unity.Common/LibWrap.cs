using System;
using System.Runtime.InteropServices;

namespace FendeVel.Unity.Common
{
    /// <summary>The Windows common file dialogs (comdlg32), and a ready-made OpenFileName for them.</summary>
    public static class LibWrap
    {
        [DllImport("Comdlg32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetOpenFileName([In, Out] OpenFileName ofn);

        [DllImport("Comdlg32.dll", CharSet = CharSet.Auto)]
        public static extern bool GetSaveFileName([In, Out] OpenFileName ofn);

        /// <summary>
        /// A dialog description starting in the folder, with the title, and one filter per name:
        /// "All" lists every file, any other name lists the files with that extension.
        /// </summary>
        public static OpenFileName InitOpenFileName(string initialDir, string title, string[] filters)
        {
            var ofn = new OpenFileName();
            ofn.structSize = Marshal.SizeOf(ofn);
            string filter = string.Empty;
            foreach (var name in filters)
            {
                filter += name == "All" ? "All\0*.*\0" : name + "\0*." + name + "\0";
            }
            ofn.filter = filter + "\0";
            ofn.file = new string(new char[256]);
            ofn.maxFile = ofn.file.Length;
            ofn.fileTitle = new string(new char[64]);
            ofn.maxFileTitle = ofn.fileTitle.Length;
            ofn.initialDir = initialDir;
            ofn.title = title;
            return ofn;
        }
    }
}
