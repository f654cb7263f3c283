// Stand-in for the native definition engine wrapper: VaultFile, one library file of the QKB folder.
using System.IO;

namespace FendeVel.BlueFusionPP
{
    public partial class VaultFile
    {
        public VaultFile(string path)
        {
            Path = path;
            ShortFile = System.IO.Path.GetFileName(path);
            Name = System.IO.Path.GetFileNameWithoutExtension(path);
            Type = System.Array.IndexOf(Extensions, System.IO.Path.GetExtension(path).ToLowerInvariant()) + 8;
            var dir = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(path) ?? string.Empty);
            LocaleISO = dir;
        }

        public string Path { get; private set; }
        public string ShortFile { get; private set; }
        public string Name { get; private set; }
        /// <summary>8 chop table, 9 grammar, 10 phonetics, 11 regex, 12 scheme, 13 vocabulary; 7 when unknown.</summary>
        public int Type { get; private set; }
        private static readonly string[] Extensions = { ".chp", ".gmr", ".phx", ".rgx", ".sch", ".vcb" };
        public string LocaleISO { get; private set; }
    }
}
