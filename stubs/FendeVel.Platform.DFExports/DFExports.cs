// Stand-in for the native platform layer (DFExports): memory and native strings, install information,
// settings, help, fonts and item file names. Answers come from the inputs and from this machine.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace FendeVel.Platform
{
    public static unsafe partial class DFExports
    {
        // Size of the native string object the wrappers hold (see DfbString).
        private const int DfbStringSize = 20;
        private const string EncryptExtension = ".qkb", EncryptExtensionVocab = ".qkv";
        // The QKB's library kinds (item types 8 chop table to 13 vocabulary): their folders and kind extensions.
        private static readonly string[] LibraryFolders = { "chopinfo", "grammar", "phonetx", "regexlib", "scheme", "vocab" };
        private static readonly string[] LibraryExtensions = { ".chp", ".gmr", ".phx", ".rgx", ".sch", ".vcb" };
        private static readonly Dictionary<string, IntPtr> nativeStrings = new Dictionary<string, IntPtr>();

        public static void* @new(uint size)
        {
            IntPtr block = Marshal.AllocHGlobal((int)size);
            byte* bytes = (byte*)block;
            for (uint i = 0; i < size; i++)
                bytes[i] = 0;
            return block.ToPointer();
        }

        public static void delete(void* block, uint size)
        {
            if (block != null)
                Marshal.FreeHGlobal(new IntPtr(block));
        }

        public static void DfbStringAssign(void* target, void* source)
        {
            Buffer.MemoryCopy(source, target, DfbStringSize, DfbStringSize);
        }

        public static void DfbStringDestroy(void* value)
        {
            byte* bytes = (byte*)value;
            for (int i = 0; i < DfbStringSize; i++)
                bytes[i] = 0;
        }

        public static CCBMain* createCCBMain(void* parent)
        {
            return (CCBMain*)@new(4);
        }

        public static StepEngine* createStepEngine()
        {
            return (StepEngine*)@new(4);
        }

        public static void StepEngineDestroy(StepEngine* engine)
        {
            delete(engine, 4);
        }

        public static void* createRepositoryAdmin()
        {
            return @new(4);
        }

        public static void DeleteRepositoryAdmin(void* admin)
        {
            delete(admin, 4);
        }

        public static void DestroyVaultDialogSingleton(void* singleton)
        {
            delete(singleton, 12);
        }

        // --- install information ------------------------------------------------

        /// <summary>A zero-terminated UTF-16 copy of text that stays owned by this layer.</summary>
        private static ushort* NativeString(string text)
        {
            lock (nativeStrings)
            {
                IntPtr copy;
                if (!nativeStrings.TryGetValue(text, out copy))
                {
                    copy = Marshal.StringToHGlobalUni(text);
                    nativeStrings[text] = copy;
                }
                return (ushort*)copy;
            }
        }

        private static Assembly Product
        {
            get { return Assembly.GetEntryAssembly() ?? typeof(DFExports).Assembly; }
        }

        public static ushort* dfGetExePath()
        {
            return NativeString(AppDomain.CurrentDomain.BaseDirectory);
        }

        public static ushort* dfGetVersion()
        {
            return NativeString(Product.GetName().Version.ToString());
        }

        public static ushort* dfGetPatchLevel()
        {
            return NativeString(Product.GetName().Version.Revision.ToString());
        }

        public static ushort* dfGetBaseRegistryPath()
        {
            AssemblyName name = Product.GetName();
            return NativeString("Software\\" + name.Name + "\\" + name.Version.Major + "." + name.Version.Minor);
        }

        /// <summary>1 when the user may change the machine-wide settings (their folder is writable).</summary>
        public static int dfUserHasMachineAccess()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            try
            {
                string probe = Path.Combine(folder, Path.GetRandomFileName());
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>Points the execution-home variable at the folder the program runs from.</summary>
        public static void dfSetExecHomeEnvVar()
        {
            Environment.SetEnvironmentVariable("DFEXEC_HOME", AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        }

        public static string GetAboutText()
        {
            AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Product, typeof(AssemblyCopyrightAttribute));
            return Product.GetName().Version + (copyright != null ? Environment.NewLine + copyright.Copyright : "");
        }

        /// <summary>Starts the library check tool when it is installed beside the program.</summary>
        public static void ShowLibCheck()
        {
            string tool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LibCheck.exe");
            if (File.Exists(tool))
                Process.Start(tool);
        }

        /// <summary>Opens a help topic from the help folder beside the program, when it is there.</summary>
        public static void DisplayNewHTMLHelp(IntPtr owner, string topic)
        {
            string page = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "help"), topic ?? "");
            if (File.Exists(page))
                Process.Start(page);
        }

        // --- fonts -------------------------------------------------------------------

        public static bool IsFontInstalled(string fontName)
        {
            using (InstalledFontCollection fonts = new InstalledFontCollection())
            {
                foreach (FontFamily family in fonts.Families)
                {
                    if (string.Equals(family.Name, fontName, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            return false;
        }

        /// <summary>The font for data: the one the settings name, else the system's dialog font.</summary>
        public static Font dfGetDataFont()
        {
            string name = dfReadIniFile("Environment", "DataFontName");
            float size;
            if (!float.TryParse(dfReadIniFile("Environment", "DataFontSize"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out size) || size <= 0)
                size = SystemFonts.DefaultFont.Size;
            return name.Length > 0 ? new Font(name, size) : new Font(SystemFonts.DefaultFont.FontFamily, size);
        }

        // --- item names and file names -------------------------------------------------

        /// <summary>The file of an item of the given type under root, without its encryption extension: a QKB library
        /// is &lt;root&gt;/&lt;kind folder&gt;/&lt;name&gt;.&lt;kind extension&gt;, any other item &lt;root&gt;/&lt;type number&gt;/&lt;name&gt;.</summary>
        public static string ItemNameToFileName(int itemType, string itemName, string root)
        {
            if (string.IsNullOrEmpty(itemName))
                return "";
            char[] invalid = Path.GetInvalidFileNameChars();
            char[] name = itemName.ToCharArray();
            for (int i = 0; i < name.Length; i++)
            {
                if (Array.IndexOf(invalid, name[i]) >= 0)
                    name[i] = '_';
            }
            int kind = LibraryKind(itemType);
            return Path.Combine(Path.Combine(root ?? "", kind >= 0 ? LibraryFolders[kind] : itemType.ToString()),
                new string(name) + (kind >= 0 ? LibraryExtensions[kind] : ""));
        }

        public static string FileNameToItemName(int itemType, string fileName, string root)
        {
            if (string.IsNullOrEmpty(fileName))
                return "";
            string name = Path.GetFileName(fileName);
            RemoveEncryptionExtension(ref name);
            int kind = LibraryKind(itemType);
            if (kind >= 0 && name.EndsWith(LibraryExtensions[kind], StringComparison.OrdinalIgnoreCase))
                name = name.Substring(0, name.Length - LibraryExtensions[kind].Length);
            return name;
        }

        /// <summary>The place of a QKB library's item type in LibraryFolders, or -1 for another type.</summary>
        private static int LibraryKind(int itemType)
        {
            return itemType >= 8 && itemType < 8 + LibraryFolders.Length ? itemType - 8 : -1;
        }

        /// <summary>A vocabulary's file takes its own encryption extension.</summary>
        public static void AddEncryptionExtension(ref string fileName)
        {
            if (!fileName.EndsWith(EncryptExtension, StringComparison.OrdinalIgnoreCase) && !fileName.EndsWith(EncryptExtensionVocab, StringComparison.OrdinalIgnoreCase))
                fileName += fileName.EndsWith(LibraryExtensions[5], StringComparison.OrdinalIgnoreCase) ? EncryptExtensionVocab : EncryptExtension;
        }

        public static void RemoveEncryptionExtension(ref string fileName)
        {
            if (fileName.EndsWith(EncryptExtension, StringComparison.OrdinalIgnoreCase) || fileName.EndsWith(EncryptExtensionVocab, StringComparison.OrdinalIgnoreCase))
                fileName = fileName.Substring(0, fileName.Length - EncryptExtension.Length);
        }
    }
}
