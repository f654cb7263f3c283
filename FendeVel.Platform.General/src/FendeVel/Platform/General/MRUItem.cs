using System;
using System.IO;
using System.Linq;

namespace FendeVel.Platform.General
{
    /// <summary>MRU item used to maintain most recently open file</summary>
    public class MRUItem
    {
        /// <summary>Default value</summary>
        private const Char Separator = '~';
        /// <summary>New name</summary>
        public const String NewName = "new";
        /// <summary>Simple max length of display name</summary>
        private static int sMaxLength = 40;
        /// <summary>Construct (init)</summary>
        private void _init()
        {
            FullPath = String.Empty;
            // TimeStamp starts at construction time and is kept when the text below carries no
            // parsable time.
            TimeStamp = DateTime.Now;
        }
        /// <summary>Construct</summary>
        public MRUItem()
        {
            _init();
        }
        /// <summary>Construct with file</summary>
        public MRUItem(String express)
        {
            _init();
            Assign(express);
        }
        /// <summary>Construct with item</summary>
        public MRUItem(MRUItem item)
        {
            _init();
            Assign(item);
        }
        /// <summary>Assign</summary>
        public void Assign(MRUItem item)
        {
            FullPath = item.FullPath;
            TimeStamp = item.TimeStamp;
        }
        /// <summary>Assign with text</summary>
        public void Assign(String express)
        {
            // Expected form is path~time, as produced by AsString. The split is at the first '~',
            // so a path containing '~' is cut there. A null string throws here.
            int pos = express.IndexOf(Separator);
            if (pos >= 0)
            {
                FullPath = express.Substring(0, pos);
                String value = express.Substring(pos + 1);
                DateTime tmp = DateTime.MinValue;
                // AsString and TryParse both use the current culture, so the time only round-trips
                // under the same culture. An unparsable time leaves TimeStamp unchanged.
                if (DateTime.TryParse(value, out tmp))
                {
                    TimeStamp = tmp;
                }
            }
            else
            {
                FullPath = express;
            }
        }
        /// <summary>Check if path is valid</summary>
        public bool IsValid
        {
            get
            {
                bool isValid = !String.IsNullOrEmpty(FullPath);
                if (isValid)
                {
                    try
                    {
                        // Only checks that the path is well formed; the file need not exist.
                        Path.GetFullPath(FullPath);
                    }
                    catch (Exception)
                    {
                        isValid = false;
                    }
                }
                return isValid;
            }
        }
        /// <summary>Clean up a value</summary>
        private String Value(String str)
        {
            if (str == null)
            {
                // Path methods return null in some cases, such as GetDirectoryName on a root;
                // callers get an empty string instead.
                return String.Empty;
            }
            return str;
        }
        /// <summary>get/set full path</summary>
        public String FullPath { get; set; }
        /// <summary>Get path root</summary>
        public String PathRoot { get { return IsValid ? Value(Path.GetPathRoot(FullPath)) : String.Empty; } }
        /// <summary>Get directory name</summary>
        public String DirectoryName { get { return IsValid ? Value(Path.GetDirectoryName(FullPath)) : String.Empty; } }
        /// <summary>get/set filename</summary>
        public String FileName { get { return IsValid ? Value(Path.GetFileName(FullPath)) : NewName; } set { FullPath = String.Format("{0}\\{1}", DirectoryName, value); } }
        /// <summary>Get extension</summary>
        public String Extension { get { return IsValid ? Value(Path.GetExtension(FullPath)) : String.Empty; } }
        /// <summary>Get/set the save time</summary>
        public DateTime TimeStamp { get; set; }
        /// <summary>Set load time</summary>
        public void Touch() { TimeStamp = DateTime.Now; }
        /// <summary>As string</summary>
        public String AsString() { return String.Format("{0}{1}{2}", FullPath, Separator, TimeStamp.ToString()); }
        /// <summary>Formatted for long file names</summary>
        public override string ToString()
        {
            String pathName = FullPath;
            // Example: MaxLength 40, a 60-character path and a 12-character file name keep the
            // first 25 characters, then "...", then the name, for 40 in total. A name longer than
            // 37 characters leaves an empty prefix and exceeds MaxLength.
            if (pathName.Length > MaxLength)
            {
                String fileName = FileName;
                String newpath = pathName.Substring(0, Math.Max(0, MaxLength - fileName.Length - 3)); // space ellipsis
                pathName = String.Format("{0}...{1}", newpath, fileName);
            }
            return pathName;
        }
        /// <summary>Length of long filename</summary>
        public static int MaxLength { get { return sMaxLength; } set { sMaxLength = value; } }

        /// <summary>
        /// Empty is one shared instance, so assigning to it changes it for every holder.
        /// </summary>
        private static MRUItem s_empty;
        /// <summary>Empty the file</summary>
        public static MRUItem Empty { get { return s_empty ?? (s_empty = new MRUItem()); } }
    }

    /// <summary>Most recently used stack</summary>
    public class MRUStack
    {
        /// <summary>Default MRU Folder</summary>
        private const String MRUFolderName = "MRU";
        /// <summary>Prefix for each stack item</summary>
        private const String ItemPrefix = "Item";
        /// <summary>Default maximum files</summary>
        private const int DefaultMaxFiles = 4;
        /// <summary>Construct (init)</summary>
        private void _init()
        {
            Stack = new System.Collections.Generic.List<MRUItem>();
            // Starts on the shared Empty item, which is not valid and so is never pushed.
            CurrentItem = MRUItem.Empty;
        }
        /// <summary>Construct</summary>
        public MRUStack()
        {
            _init();
        }
        /// <summary>New</summary>
        public void New()
        {
            // The current valid path is pushed, and the Empty item becomes current.
            Current = String.Empty;
        }
        /// <summary>Set/Get the current item</summary>
        public String Current
        {
            get
            {
                return CurrentItem.FullPath;
            }
            set
            {
                // Move the current to the stack
                if (CurrentItem.IsValid)
                {
                    // Push appends, so the end of Stack is always the most recent entry.
                    Push(CurrentItem.FullPath);
                }

                // Next, see if the new current is on the stack
                MRUItem item = Find(value);
                // A path found on the stack leaves it and becomes current, keeping its stored
                // timestamp. Setting Current to its own path pushes it and then removes it,
                // leaving the stack unchanged.
                if (item != null)
                {
                    // Yes, remove it
                    Stack.Remove(item);
                }
                else if (!String.IsNullOrEmpty(value))
                {
                    // If there is value, update the current item
                    item = new MRUItem(value);
                }
                else
                {
                    // otherwise, load with the empty item
                    item = MRUItem.Empty;
                }
                CurrentItem = item;
            }
        }
        /// <summary>
        /// Sets the current value to the MRU
        /// </summary>
        /// <returns>Current</returns>
        public String GetLast()
        {
            // Get the MRU value
            if (Stack.Count > 0)
            {
                MRUItem item = Stack.Last();
                if (item != null)
                {
                    // This swaps current with the last stack entry, so calling GetLast twice
                    // switches back.
                    Current = item.FullPath;
                }
            }
            return Current;
        }
        // current item
        private MRUItem CurrentItem { get; set; }
        /// <summary>Stack containing back items</summary>
        public System.Collections.Generic.List<MRUItem> Stack { get; set; }
        /// <summary>Find item on the stack</summary>
        private MRUItem Find(String fullpath)
        {
            foreach (MRUItem item in Stack)
            {
                // Compare is case-sensitive, so paths that differ only in case count as different
                // entries.
                if (String.Compare(item.FullPath, fullpath) == 0)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>Remove item from the stack</summary>
        public void Remove(String fullpath)
        {
            MRUItem item = Find(fullpath);
            if (item != null)
            {
                Stack.Remove(item);
            }
        }
        /// <summary>Count of items</summary>
        public int Count
        {
            get
            {
                return Stack.Count;
            }
        }
        /// <summary>Push a new item on the stack</summary>
        public void Push(String fullpath)
        {
            MRUItem item = new MRUItem(fullpath);
            item.TimeStamp = DateTime.Now;

            Stack.Add(item);
        }
        /// <summary>Read</summary>
        public void Read()
        {
            // Reads up to DefaultMaxFiles, which is 4.
            Read(DefaultMaxFiles);
        }
        /// <summary>Read from settings</summary>
        public void Read(int count)
        {
        }

        public void Write()
        {
        }
    }
}
