/*
 * Scheme files are read and rewritten whole: each public call resolves the file with SchemePath,
 * splits its lines into a settings dictionary (ReadSettings) and an entry list (ReadEntries),
 * changes one of the two, and writes both back through WriteSettings. Saving entries therefore
 * keeps the settings, and saving settings keeps the entries. GetSchemeFilePath and CreateNewScheme
 * give a new file its name and first contents, while LoadSchemeEntries and GetSchemeOptions only
 * read. Every public method except GetSchemeFilePath catches any exception and returns its message
 * in errMsg, with a null or false result.
 */
namespace FendeVel.Unity.CustomizeEditors.Services
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using FendeVel.Unity.CustomizeEditors.Objects;

    /// <summary>
    /// The scheme file access of CustomizeDataAccessService. A scheme is kept in the QKB's "scheme"
    /// folder as a UTF-8 text file: its settings first, one "#key&lt;TAB&gt;value" line each, then an empty
    /// line, then one "data&lt;TAB&gt;standard" line per entry. Every call reports a failure in errMsg.
    /// </summary>
    public partial class CustomizeDataAccessService
    {
        private const string SchemeFolder = "scheme";
        private const string SchemeExtension = ".sch";

        public IList<StringPair> LoadSchemeEntries(string qkbPath, string handleLocale, string fileName, out string errMsg)
        {
            errMsg = string.Empty;
            try
            {
                // Settings lines are skipped, so only entries come back; a missing or unreadable
                // file gives a null list and the exception's message.
                return ReadEntries(File.ReadAllLines(SchemePath(qkbPath, fileName), Encoding.UTF8));
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return null;
            }
        }

        public bool SaveScheme(string qkbPath, string handleLocale, string fileName, IList<StringPair> currentList, out string errMsg)
        {
            errMsg = string.Empty;
            try
            {
                // The existing file is read only for its settings, so it must already exist; the
                // entries written are exactly currentList in its order, replacing the old ones.
                string path = SchemePath(qkbPath, fileName);
                WriteSettings(path, ReadSettings(path), currentList);
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        public bool CreateNewScheme(string qkbPath, string handleLocale, string filePath, string fileName, out string errMsg)
        {
            errMsg = string.Empty;
            try
            {
                // An existing file is refused, not overwritten. filePath is used as given, not
                // through SchemePath, and fileName only becomes the "name" setting.
                if (File.Exists(filePath))
                {
                    errMsg = "The scheme file already exists: " + filePath;
                    return false;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                // A null locale is stored as an empty value. The new file holds the two settings
                // lines, the blank separator and no entries.
                WriteSettings(filePath, new Dictionary<string, string> { { "name", fileName }, { "locale", handleLocale ?? string.Empty } }, new List<StringPair>());
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        /// <summary>The path of a new scheme file: the first free "schemeN.sch" in the QKB's scheme folder.</summary>
        public string GetSchemeFilePath(string qkbPath, out string errMsg)
        {
            errMsg = string.Empty;
            string folder = Path.Combine(qkbPath ?? string.Empty, SchemeFolder);
            // Numbers are tried from 1 upward and the first one without a file wins, so with
            // scheme1.sch and scheme3.sch present the result is scheme2.sch. Nothing is created
            // here, so two calls made before the file exists return the same path.
            for (int i = 1; ; i++)
            {
                string path = Path.Combine(folder, "scheme" + i + SchemeExtension);
                if (!File.Exists(path)) return path;
            }
        }

        public bool GetSchemeOptions(string qkbPath, string handleLocale, string fileName,
            out uint schemeOptions, out string matchDefinitionID, out uint sensitivity, out string errMsg)
        {
            // Defaults are set first, so a setting missing from the file leaves 0 or an empty
            // string.
            schemeOptions = 0;
            matchDefinitionID = string.Empty;
            sensitivity = 0;
            errMsg = string.Empty;
            try
            {
                var settings = ReadSettings(SchemePath(qkbPath, fileName));
                string value;
                // uint.Parse throws on a negative or non-numeric value, which makes the call
                // return false. Values parsed before the bad one keep what they got: a bad
                // "sensitivity" leaves schemeOptions already set.
                if (settings.TryGetValue("options", out value)) schemeOptions = uint.Parse(value);
                if (settings.TryGetValue("match", out value)) matchDefinitionID = value;
                if (settings.TryGetValue("sensitivity", out value)) sensitivity = uint.Parse(value);
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        public bool SaveSchemeSettings(string qkbPath, string handleLocale, string fileName, string newLocale,
            string name, string description, uint schemeOption, string matchDefinitionID, uint sensitivity, out string errMsg)
        {
            errMsg = string.Empty;
            try
            {
                string path = SchemePath(qkbPath, fileName);
                // The file is read once, and both the settings and the entries come from these
                // same lines.
                string[] lines = File.ReadAllLines(path, Encoding.UTF8);
                var settings = ReadSettings(lines);
                // Other settings already in the file are kept; only these six keys are replaced or
                // added.
                settings["name"] = name ?? string.Empty;
                // A line break would split the setting's line. "a\nb" would leave a line "b" that
                // ends the settings block when the file is read back and then returns as an entry,
                // so CR and LF become spaces.
                settings["description"] = (description ?? string.Empty).Replace("\r", " ").Replace("\n", " ");
                settings["locale"] = newLocale ?? string.Empty;
                settings["options"] = schemeOption.ToString();
                settings["match"] = matchDefinitionID ?? string.Empty;
                settings["sensitivity"] = sensitivity.ToString();
                WriteSettings(path, settings, ReadEntries(lines));
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        /// <summary>A file name is looked up in the QKB's scheme folder; a full path is used as it is.</summary>
        private static string SchemePath(string qkbPath, string fileName)
        {
            // "C:\x\a.sch" is used as it is, while "a.sch" with qkbPath "Q" becomes
            // "Q\scheme\a.sch". A null qkbPath gives "scheme\a.sch", relative to the current
            // directory.
            if (Path.IsPathRooted(fileName)) return fileName;
            return Path.Combine(Path.Combine(qkbPath ?? string.Empty, SchemeFolder), fileName);
        }

        private static Dictionary<string, string> ReadSettings(string path)
        {
            return ReadSettings(File.ReadAllLines(path, Encoding.UTF8));
        }

        private static Dictionary<string, string> ReadSettings(string[] lines)
        {
            var settings = new Dictionary<string, string>();
            foreach (var line in lines)
            {
                // Settings stop at the first line without "#". In a file written by WriteSettings
                // that line is the blank separator, so no entry is read as a setting.
                if (!line.StartsWith("#")) break;
                int tab = line.IndexOf('\t');
                // The key lies between "#" and the first tab, and the value is the rest:
                // "#name\tMy scheme" gives key "name" and value "My scheme". A line with no tab,
                // or with an empty key such as "#\tx", is skipped, and a repeated key keeps its
                // last value.
                if (tab > 1) settings[line.Substring(1, tab - 1)] = line.Substring(tab + 1);
            }
            return settings;
        }

        private static List<StringPair> ReadEntries(string[] lines)
        {
            var entries = new List<StringPair>();
            // Leading "#" lines are skipped only until the first other line. After that a "#" line
            // counts as an entry, so an entry whose data starts with "#" survives a save and load;
            // blank lines are dropped everywhere.
            bool inSettings = true;
            foreach (var line in lines)
            {
                if (inSettings && line.StartsWith("#")) continue;
                inSettings = false;
                if (line.Length == 0) continue;
                int tab = line.IndexOf('\t');
                // The data runs up to the first tab and the standard is everything after it, later
                // tabs included. A line with no tab becomes data with an empty standard.
                entries.Add(tab < 0 ? new StringPair(line, string.Empty) : new StringPair(line.Substring(0, tab), line.Substring(tab + 1)));
            }
            return entries;
        }

        private static void WriteSettings(string path, Dictionary<string, string> settings, IList<StringPair> entries)
        {
            var lines = new List<string>();
            foreach (var setting in settings) lines.Add("#" + setting.Key + "\t" + setting.Value);
            // The blank line is written even when there are no settings; it is what ends the
            // settings block for ReadSettings and ReadEntries.
            lines.Add(string.Empty);
            foreach (var pair in entries) lines.Add(pair.Value1 + "\t" + pair.Value2);
            // The whole file is replaced, so whatever the settings and entries here leave out is
            // gone from it.
            File.WriteAllLines(path, lines.ToArray(), Encoding.UTF8);
        }
    }
}
