using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;
using System.IO;

namespace FendeVel.Unity.CustomizeEditors.Utils {
    /// <summary>
    /// Prints a text file line by line. The reader is opened in the constructor and is closed once
    /// the print dialog is cancelled or printing ends.
    /// </summary>
    public class FilePrinter {
        StreamReader fileToPrint;
        Font printFont;
        PrintDocument printDocument;

        public FilePrinter(string path) {
            printDocument = new PrintDocument();
            printDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);

            fileToPrint = new StreamReader(path);
            printFont = new Font("Arial", 10);
        }

        public void PrintAsCSVFile() {
            PrintDialog printDialog = new PrintDialog();
            printDialog.Document = printDocument;
            try {
                DialogResult result = printDialog.ShowDialog();
                // The reader is closed whether or not the dialog is confirmed.
                if (result == DialogResult.OK) {
                    // This will fire OnPrintPage function.
                    printDocument.Print();
                }
            } finally {
                fileToPrint.Close();
            }
        }

        /// <summary>
        /// There will be an anown event handler register with printDocument.PrintPage, so 'e' is deterministic
        /// </summary>
        /// <param name="e"></param>
        private void OnPrintPage(object sender, PrintPageEventArgs e) {
            // Called once per page. The reader keeps its position between calls, so each page
            // continues where the last one stopped.
            float linesPerPage = 0;
            int count = 0;

            float leftMargin = e.MarginBounds.Left;
            float topMargin = e.MarginBounds.Top;
            string line = null;
            // Calculate the number of lines per page
            linesPerPage = e.MarginBounds.Height / printFont.GetHeight(e.Graphics);

            // The limit is fractional. For example, 700 / 16 = 43.75 allows lines 0 to 43, which
            // is 44 lines, and the last one may be clipped at the bottom margin.
            while (count < linesPerPage) {
                line = fileToPrint.ReadLine();
                if (line == null) {
                    break;
                }
                float yPos = topMargin + (count * printFont.GetHeight(e.Graphics));
                e.Graphics.DrawString(line, printFont, Brushes.Black, leftMargin, yPos, new StringFormat());
                count++;
            }
            // A non-null last line means the page filled up before end of file. This can ask for
            // one extra blank page when the file ends exactly on a page boundary.
            if (line != null)
                e.HasMorePages = true;
        }
    }
}
