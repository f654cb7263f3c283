using System;
using System.Diagnostics;
using System.IO;
using FendeVel.Framework.Logging;

namespace FendeVel.Framework.Views.Help
{
    /// <summary>
    /// Opens a help page with the program the system associates with it. Pages are looked up in the Help folder
    /// beside the program: Help/&lt;book&gt;/&lt;file&gt;, then Help/&lt;file&gt;. A page that isn't there is logged.
    /// </summary>
    public class HelpPresenter : IHelpPresenter
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(HelpPresenter).Namespace);
        private readonly string helpFolder;

        public HelpPresenter()
            : this(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help"))
        {
        }

        public HelpPresenter(string helpFolder)
        {
            this.helpFolder = helpFolder;
            Book = HelpBooks.MainHelpBook;
        }

        public HelpBooks Book { get; set; }

        public string File { get; set; }

        /// <summary>The page that Show opens, or null when it isn't there.</summary>
        public string FindPage()
        {
            string file = string.IsNullOrEmpty(File) ? "index.html" : File;
            string inBook = Path.Combine(Path.Combine(helpFolder, Book.ToString()), file);
            if (System.IO.File.Exists(inBook)) return inBook;
            string plain = Path.Combine(helpFolder, file);
            return System.IO.File.Exists(plain) ? plain : null;
        }

        public void Show()
        {
            string page = FindPage();
            if (page == null)
            {
                log.Warn("Help page not found: " + Book + "/" + File);
                return;
            }
            Process.Start(new ProcessStartInfo(page) { UseShellExecute = true });
        }
    }
}
