/*
 * Maps knowledge base entity type names such as "Grammar" or "Vocab" to the folder names and file
 * extensions used on disk, and maps a file name back to its entity type. Unknown types map to an
 * empty string, except in the two container-extension lookups, which fall back to the general
 * knowledge base extension. Vocab files have their own container extension in both the newer
 * (.qkb/.qkv) and older (.bfd/.bfv) formats.
 */
using System;
using System.Linq;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    public class QKBPhysicalFileHelper
    {
        public const string NEW_FILE_EXTENSION = ".qkb";
        public const string NEW_VOCAB_FILE_EXTENSION = ".qkv";
        public const string NEW_FILE_FILTER = "*.qkb";
        public const string NEW_VOCAB_FILE_FILTER = "*.qkv";
        public const string OLD_FILE_EXTENSION = ".bfd";
        public const string OLD_VOCAB_FILE_EXTENSION = ".bfv";
        public const string OLD_FILE_FILTER = "*.bfd";
        public const string OLD_VOCAB_FILE_FILTER = "*.bfv";
        /// <summary>
        /// Extension and search pattern for lock files.
        /// </summary>
        public const string LOCK_FILE_EXTENSION = ".lck";
        public const string LOCK_FILE_FILTER = "*.lck";


        /// <summary>
        /// Locale has no folder here and returns an empty string, like any unknown type.
        /// </summary>
        public static string GetFolderName(string type)
        {
            switch (type)
            {
                case "ChopTable":
                    return "chopinfo";
                case "Grammar":
                    return "grammar";
                case "Phonetics":
                    return "phonetx";
                case "Regex":
                    return "regexlib";
                case "Scheme":
                    return "scheme";
                case "Vocab":
                    return "vocab";
            }
            return string.Empty;
        }
       
        /// <summary>
        /// These type extensions form the middle part of file names, which is why GetEntityType
        /// looks for them with dots on both sides.
        /// </summary>
        public static string GetTypeExtension(string entityType)
        {
            switch (entityType)
            { 
                case "Locale":
                    return ".loc";
                case "ChopTable":
                    return ".chp";
                case "Grammar":
                    return ".gmr";
                case "Phonetics":
                    return ".phx";
                case "Regex":
                    return ".rgx";
                case "Scheme":
                    return ".sch";
                case "Vocab":
                    return ".vcb";
            }
            return string.Empty;
        }
        
        public static string GetEntityType(string file)
        {
            // Example: "address.gmr.qkb" contains ".gmr." and gives "Grammar". The checks run in
            // this order and the first match wins, so a name containing both ".loc." and another
            // marker is reported as a Locale.
            if (file.Contains(".loc."))
            {
                return "Locale";
            }
            else if (file.Contains(".chp."))
            {
                return "ChopTable";

            }
            else if (file.Contains(".gmr."))
            {
                return "Grammar";
            }
            else if (file.Contains((".vcb.")))
            {
                return "Vocab";
            }
            else if (file.Contains(".rgx."))
            {
                return "Regex";
            }
            else if (file.Contains(".phx."))
            {
                return "Phonetics";
            }
            else if (file.Contains(".sch."))
            {
                return "Scheme";
            }

            return string.Empty;
        }

        public static bool IsVaultFile(string file)
        {
            // Uses the same markers as GetEntityType except ".loc.", so locale files are never
            // vault files.
            if (file.Contains(".chp.") ||
                file.Contains(".gmr.") ||
                file.Contains((".vcb.")) ||
                file.Contains(".rgx.") ||
                file.Contains(".phx.") ||
                file.Contains(".sch."))
            {
                return true;
            }

            return false;
        }

        public static string GetNewFileExtension(string type)
        {
            switch (type)
            {

                case "Locale":
                case "ChopTable":
                case "Grammar":
                case "Phonetics":
                case "Regex":
                case "Scheme":
                    return NEW_FILE_EXTENSION;
                case "Vocab":
                    return NEW_VOCAB_FILE_EXTENSION;
            }

            // Unknown types get the general extension, the same one every non-vocab type gets.
            return NEW_FILE_EXTENSION;
           
        }

        public static string GetOldFileExtension(string type)
        {
            switch (type)
            {

                case "Locale":
                case "ChopTable":
                case "Grammar":
                case "Phonetics":
                case "Regex":
                case "Scheme":
                    return OLD_FILE_EXTENSION;
                case "Vocab":
                    return OLD_VOCAB_FILE_EXTENSION;
            }

            // Same fallback as GetNewFileExtension, for the older format.
            return OLD_FILE_EXTENSION;

        }
    }
}
