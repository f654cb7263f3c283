/*
 * Creates a uniquely named temporary folder laid out as a QKB. It holds an optional dfx.meta
 * naming product QKB-CI with version 31 at the end of its description, locale files for EN and its
 * child ENUSA declaring data types and definitions, and one grammar file owned by each locale.
 * Tests add or overwrite files with Write and remove the whole folder with Dispose.
 */
using System;
using System.IO;

namespace FendeVel.Unity.QualityKnowledgeBases.Tests
{
    /// <summary>A QKB folder made for a test: dfx.meta, two locales (EN and its child ENUSA) and library files.</summary>
    internal sealed class QkbFolder : IDisposable
    {
        public string Path { get; private set; }

        public QkbFolder(bool withMeta = true)
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "qkb-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(System.IO.Path.Combine(Path, "locale"));
            if (withMeta)
            {
                File.WriteAllText(System.IO.Path.Combine(Path, "dfx.meta"), "name=QKB-CI\ndescription=Quality Knowledge Base - 31\n");
            }
            Write("locale/EN.loc.qkb", "description=English", "datatype=Name|Given Name,Family Name|fixed",
                  "definition=4|Name|Name Match|owner|0||Names grammar.gmr|fixed");
            Write("locale/ENUSA.loc.qkb", "description=English (United States)", "parent=EN", "datatype=Address|Street,City|",
                  "definition=4|Name|Name Match US|owner|0||Name Match|", "definition=4|Address|Address Match|owner|0|||");
            Write("grammar/Names grammar.gmr.qkb", "name=Names grammar", "description=grammar of names", "owner=qa", "locale=EN");
            Write("grammar/US grammar.gmr.qkb", "name=US grammar", "description=", "owner=qa", "locale=ENUSA");
        }

        public void Write(string relative, params string[] lines)
        {
            string file = System.IO.Path.Combine(Path, relative);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            // Creates missing subfolders first, and replaces any existing file at that path.
            File.WriteAllLines(file, lines);
        }

        public void Dispose()
        {
            // A folder that cannot be deleted is left behind rather than failing the test.
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }
}
