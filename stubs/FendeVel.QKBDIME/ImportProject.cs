// Stand-in for the .qar package engine: ImportProject, a package expanded into a temporary QKB and merged into the
// target QKB folder: a definition that is new is added; one that is there already is replaced (Replace), added under
// a new name (Force: mangled) or left alone (ignored). Simulate counts without writing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace FendeVel.QKBDIME
{
    public class ImportProject
    {
        public enum ImportError
        {
            NoError,
            NotExpanded
        }

        private readonly string targetQkb;
        private readonly string packageFile;
        private readonly FileLogger logger;
        private string tempQkb;
        private List<string> manifest = new List<string>();
        private List<KeyValuePair<QkbDefinition, bool>> items;
        private bool replace;
        private bool force;
        private bool simulate;
        private int added;
        private int mangled;
        private int ignored;

        public ImportProject(string targetQkbPath, string packageFile, FileLogger logger)
        {
            if (!File.Exists(packageFile))
            {
                throw new FileNotFoundException(string.Format("The package '{0}' does not exist.", packageFile), packageFile);
            }
            targetQkb = targetQkbPath;
            this.packageFile = packageFile;
            this.logger = logger;
        }

        /// <summary>Unpacks the package into a temporary QKB; gives its folder, or null when the package can't be read.</summary>
        public string ExpandIntoTempQkb()
        {
            string temp = Path.Combine(Path.GetTempPath(), "qkbdime-import-" + Guid.NewGuid().ToString("N"));
            try
            {
                ZipFile.ExtractToDirectory(packageFile, temp);
                string manifestFile = Path.Combine(temp, "package.txt");
                if (!File.Exists(manifestFile))
                {
                    throw new InvalidDataException("The package holds no package.txt.");
                }
                manifest = File.ReadAllLines(manifestFile).ToList();
                items = null;
                tempQkb = temp;
                return temp;
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("The package '{0}' can't be read: {1}", packageFile, ex.Message));
                if (Directory.Exists(temp))
                {
                    Directory.Delete(temp, true);
                }
                return null;
            }
        }

        public string Description()
        {
            return QkbContent.Value(manifest, "description");
        }

        /// <summary>The package's items, read from the temporary QKB on the first call after it was expanded.</summary>
        private List<KeyValuePair<QkbDefinition, bool>> Items()
        {
            if (items != null)
            {
                return items;
            }
            var result = new List<KeyValuePair<QkbDefinition, bool>>();
            foreach (string line in manifest.Where(l => l.StartsWith("item=")))
            {
                string[] f = line.Substring(5).Split('|');
                if (f.Length < 4)
                {
                    continue;
                }
                QkbDefinition definition = QkbContent.Definitions(tempQkb, f[1]).FirstOrDefault(d => d.Key == f[0] + "|" + f[1] + "|" + f[2]);
                if (definition != null)
                {
                    result.Add(new KeyValuePair<QkbDefinition, bool>(definition, f[3] == "explicit"));
                }
            }
            items = result;
            return items;
        }

        private ItemSpec Spec(QkbDefinition d)
        {
            return new ItemSpec(d.Type, d.Name, d.Iso, QkbContent.Value(QkbContent.Lines(tempQkb, d.Iso), "description"));
        }

        public ItemSpecs ListExplicit()
        {
            var specs = new ItemSpecs();
            specs.AddRange(Items().Where(i => i.Value).Select(i => Spec(i.Key)));
            return specs;
        }

        public ItemSpecs ListImplicit(ItemSpec item)
        {
            var specs = new ItemSpecs();
            QkbDefinition definition = Items().Select(i => i.Key).FirstOrDefault(d => d.Key == item.Key);
            if (definition != null)
            {
                specs.AddRange(QkbContent.Prereqs(tempQkb, definition).Select(Spec));
            }
            return specs;
        }

        public void SetOptions(bool replace, bool force, bool simulate)
        {
            this.replace = replace;
            this.force = force;
            this.simulate = simulate;
        }

        public ImportError Aborted()
        {
            if (tempQkb == null)
            {
                return ImportError.NotExpanded;
            }
            return ImportError.NoError;
        }

        public void ImportExecute()
        {
            added = mangled = ignored = 0;
            foreach (var group in Items().Select(i => i.Key).GroupBy(d => d.Iso))
            {
                string targetFile = QkbContent.LocaleFile(targetQkb, group.Key);
                if (!File.Exists(targetFile))
                {
                    logger.Error(string.Format("The locale {0} is not in the QKB '{1}'.", group.Key, targetQkb));
                    ignored += group.Count();
                    continue;
                }
                List<string> lines = File.ReadAllLines(targetFile).ToList();
                List<QkbDefinition> existing = QkbContent.Definitions(group.Key, lines);
                // Only this group's target file is written, after the loop: what the parents and the package hold is
                // read once for the group.
                List<string> parentLines = QkbContent.Chain(targetQkb, group.Key).Skip(1).SelectMany(i => QkbContent.Lines(targetQkb, i)).ToList();
                List<string> packageLines = QkbContent.Lines(tempQkb, group.Key);
                foreach (QkbDefinition definition in group)
                {
                    AddDatatype(lines, parentLines, packageLines, definition);
                    QkbDefinition there = existing.FirstOrDefault(d => d.Type == definition.Type && string.Equals(d.Name, definition.Name, StringComparison.OrdinalIgnoreCase));
                    if (there == null)
                    {
                        lines.Add(definition.Line);
                        added++;
                        logger.Info(string.Format("Added definition '{0}' ({1}) to locale {2}.", definition.Name, definition.Type, group.Key));
                    }
                    else if (replace)
                    {
                        lines[lines.IndexOf(there.Line)] = definition.Line;
                        added++;
                        logger.Info(string.Format("Replaced definition '{0}' ({1}) of locale {2}.", definition.Name, definition.Type, group.Key));
                    }
                    else if (force)
                    {
                        string newName = NewName(definition, existing);
                        string[] f = definition.Line.Substring(11).Split('|');
                        f[2] = newName;
                        lines.Add("definition=" + string.Join("|", f));
                        existing.Add(new QkbDefinition { Type = definition.Type, Iso = definition.Iso, Name = newName, Line = lines.Last() });
                        mangled++;
                        logger.Warning(string.Format("Definition '{0}' ({1}) of locale {2} is there already: added as '{3}'.", definition.Name, definition.Type, group.Key, newName));
                    }
                    else
                    {
                        ignored++;
                        logger.Warning(string.Format("Definition '{0}' ({1}) of locale {2} is there already: left alone.", definition.Name, definition.Type, group.Key));
                    }
                }
                if (!simulate)
                {
                    File.WriteAllLines(targetFile, lines);
                }
            }
            foreach (string library in QkbContent.Libraries(tempQkb, Items().SelectMany(i => i.Key.Uses)))
            {
                string target = Path.Combine(targetQkb, library);
                if (File.Exists(target) && !replace)
                {
                    logger.Warning(string.Format("Library file '{0}' is there already: left alone.", library));
                }
                else if (!simulate)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(Path.Combine(tempQkb, library), target, true);
                    logger.Info(string.Format("Copied library file '{0}'.", library));
                }
            }
        }

        private static void AddDatatype(List<string> lines, List<string> parentLines, List<string> packageLines, QkbDefinition definition)
        {
            bool there = parentLines.Concat(lines).Any(l => QkbContent.IsDatatype(l, definition.Datatype));
            string line = packageLines.FirstOrDefault(l => QkbContent.IsDatatype(l, definition.Datatype));
            if (!there && line != null)
            {
                lines.Add(line);
            }
        }

        private static string NewName(QkbDefinition definition, List<QkbDefinition> existing)
        {
            int n = 1;
            string name;
            do
            {
                name = string.Format("{0} ({1})", definition.Name, n++);
            }
            while (existing.Any(d => d.Type == definition.Type && string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase)));
            return name;
        }

        public int NumAdded() { return added; }

        public int NumMangled() { return mangled; }

        public int NumIgnored() { return ignored; }

        /// <summary>Whether the import changed the target QKB, so that what is loaded of it is out of date.</summary>
        public bool QKBNeedsReload()
        {
            return !simulate && added + mangled > 0;
        }

        public void Release()
        {
            if (tempQkb != null && Directory.Exists(tempQkb))
            {
                Directory.Delete(tempQkb, true);
            }
            tempQkb = null;
            items = null;
        }
    }
}
