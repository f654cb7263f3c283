// Stand-in for the maker's COM file layout dialog: a layout (settings and fields) is read from or written to
// a plain text file the user picks ("KEY=VALUE" lines, then "FIELD" lines: name, type, length[, start]).
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace dfgDialogsCOMLib
{
    public interface FileLayoutDialog
    {
        /// <summary>Layout file to read or write; when empty the user picks one.</summary>
        string LayoutFileName { get; set; }
        bool ReadFieldLayout();
        bool WriteFieldLayout();
        string get_KeyValue(string key);
        void SetKeyValue(string key, string value);
        int FieldCount { get; }
        string get_fieldName(int index);
        string get_fieldType(int index);
        int get_fieldLength(int index);
        int get_fieldStartPos(int index);
        void AddFieldInfo(string name, string type, int length);
        void AddFixedWidthFieldInfo(string name, string type, int start, int length);
    }

    public class FileLayoutDialogClass : FileLayoutDialog
    {
        private class Field
        {
            public string name, type;
            public int length, start;
        }

        private readonly Dictionary<string, string> keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Field> fields = new List<Field>();

        public string LayoutFileName { get; set; } = "";

        public bool ReadFieldLayout()
        {
            if (LayoutFileName.Length == 0)
            {
                using (var dlg = new OpenFileDialog())
                {
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return false;
                    LayoutFileName = dlg.FileName;
                }
            }
            if (!File.Exists(LayoutFileName))
                return false;
            keys.Clear();
            fields.Clear();
            foreach (string line in File.ReadAllLines(LayoutFileName))
            {
                if (line.StartsWith("FIELD\t"))
                {
                    string[] p = line.Split('\t');
                    int length, start = 0;
                    if (p.Length < 4 || !int.TryParse(p[3], out length))
                        return false;
                    if (p.Length > 4)
                        int.TryParse(p[4], out start);
                    fields.Add(new Field { name = p[1], type = p[2], length = length, start = start });
                }
                else if (line.IndexOf('=') > 0)
                    keys[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            }
            return true;
        }

        public bool WriteFieldLayout()
        {
            if (LayoutFileName.Length == 0)
            {
                using (var dlg = new SaveFileDialog())
                {
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return false;
                    LayoutFileName = dlg.FileName;
                }
            }
            var lines = new List<string>();
            foreach (var kv in keys)
                lines.Add(kv.Key + "=" + kv.Value);
            foreach (Field f in fields)
                lines.Add("FIELD\t" + f.name + "\t" + f.type + "\t" + f.length + "\t" + f.start);
            File.WriteAllLines(LayoutFileName, lines.ToArray());
            return true;
        }

        public string get_KeyValue(string key)
        {
            string v;
            return keys.TryGetValue(key, out v) ? v : "";
        }

        public void SetKeyValue(string key, string value) { keys[key] = value ?? ""; }
        public int FieldCount { get { return fields.Count; } }
        public string get_fieldName(int index) { return fields[index].name; }
        public string get_fieldType(int index) { return fields[index].type; }
        public int get_fieldLength(int index) { return fields[index].length; }
        public int get_fieldStartPos(int index) { return fields[index].start; }
        public void AddFieldInfo(string name, string type, int length) { fields.Add(new Field { name = name, type = type, length = length }); }
        public void AddFixedWidthFieldInfo(string name, string type, int start, int length) { fields.Add(new Field { name = name, type = type, start = start, length = length }); }
    }
}
