// Stand-in for the .qar package engine: ExportProject, the definitions chosen from a QKB folder, written with what
// they need (data types, the definitions and library files they use) into a package.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using FendeVel.QKBDIME.Item;

namespace FendeVel.QKBDIME
{
    public class ExportProject
    {
        private readonly string qkbPath;
        private readonly string packageFile;
        private readonly string description;
        private readonly FileLogger logger;
        private readonly List<QkbDefinition> marked = new List<QkbDefinition>();

        public ExportProject(string qkbPath, string packageFile, string description, FileLogger logger)
        {
            this.qkbPath = qkbPath;
            this.packageFile = packageFile;
            this.description = description ?? string.Empty;
            this.logger = logger;
        }

        private ItemSpec Spec(QkbDefinition d)
        {
            return new ItemSpec(d.Type, d.Name, d.Iso, QkbContent.Value(QkbContent.Lines(qkbPath, d.Iso), "description"));
        }

        public ItemSpecs GetPrereqs(ItemType type, string name, string localeIso)
        {
            var specs = new ItemSpecs();
            QkbDefinition definition = QkbContent.Find(qkbPath, type, name, localeIso);
            if (definition != null)
            {
                specs.AddRange(QkbContent.Prereqs(qkbPath, definition).Select(Spec));
            }
            return specs;
        }

        public void MarkItem(ItemType type, string name, string localeIso)
        {
            QkbDefinition definition = QkbContent.Find(qkbPath, type, name, localeIso);
            if (definition == null)
            {
                logger.Error(string.Format("Definition '{0}' ({1}) is not in locale {2}.", name, type, localeIso));
            }
            else if (marked.All(m => m.Key != definition.Key))
            {
                marked.Add(definition);
            }
        }

        /// <summary>Writes the package; throws when it can't be written.</summary>
        public void Export()
        {
            var items = new List<KeyValuePair<QkbDefinition, bool>>();
            foreach (QkbDefinition definition in marked)
            {
                items.Add(new KeyValuePair<QkbDefinition, bool>(definition, true));
            }
            foreach (QkbDefinition prereq in marked.SelectMany(m => QkbContent.Prereqs(qkbPath, m)))
            {
                if (items.All(i => i.Key.Key != prereq.Key))
                {
                    items.Add(new KeyValuePair<QkbDefinition, bool>(prereq, false));
                }
            }

            string temp = Path.Combine(Path.GetTempPath(), "qkbdime-export-" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(Path.Combine(temp, "locale"));
                var manifest = new List<string> { "description=" + description.Replace("\r", " ").Replace("\n", " ") };
                foreach (var group in items.GroupBy(i => i.Key.Iso))
                {
                    List<string> source = QkbContent.Lines(qkbPath, group.Key);
                    var lines = source.Where(l => l.StartsWith("description=") || l.StartsWith("parent=")).ToList();
                    List<string> visible = QkbContent.Chain(qkbPath, group.Key).SelectMany(i => QkbContent.Lines(qkbPath, i)).ToList();
                    foreach (var item in group)
                    {
                        string datatypeLine = visible.FirstOrDefault(l => QkbContent.IsDatatype(l, item.Key.Datatype));
                        if (datatypeLine != null && !lines.Contains(datatypeLine))
                        {
                            lines.Add(datatypeLine);
                        }
                        lines.Add(item.Key.Line);
                        manifest.Add("item=" + item.Key.Key + "|" + (item.Value ? "explicit" : "implicit"));
                        logger.Info(string.Format("Exported definition '{0}' ({1}) of locale {2}.", item.Key.Name, item.Key.Type, item.Key.Iso));
                    }
                    File.WriteAllLines(QkbContent.LocaleFile(temp, group.Key), lines);
                }
                foreach (string library in QkbContent.Libraries(qkbPath, items.SelectMany(i => i.Key.Uses)))
                {
                    string target = Path.Combine(temp, library);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(Path.Combine(qkbPath, library), target);
                    logger.Info(string.Format("Exported library file '{0}'.", library));
                }
                File.WriteAllLines(Path.Combine(temp, "package.txt"), manifest);
                if (File.Exists(packageFile))
                {
                    File.Delete(packageFile);
                }
                ZipFile.CreateFromDirectory(temp, packageFile);
                logger.Info(string.Format("Wrote package '{0}' with {1} definition(s).", packageFile, items.Count));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw;
            }
            finally
            {
                if (Directory.Exists(temp))
                {
                    Directory.Delete(temp, true);
                }
            }
        }

        public void Release()
        {
            marked.Clear();
        }
    }
}
