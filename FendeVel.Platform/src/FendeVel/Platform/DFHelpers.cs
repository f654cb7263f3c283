using System;
using System.Collections.Generic;

namespace FendeVel.Platform
{
    public partial class DFHelpers
    {
        /// <summary>The local time that many seconds after 1 January 1970 (UTC).</summary>
        public static ValueType SecondsToDateTime(long seconds)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds).ToLocalTime();
        }

        /// <summary>Shows the help topic for the window owner.</summary>
        public static void DisplayHelp(IntPtr owner, string topic)
        {
            DFExports.DisplayNewHTMLHelp(owner, topic);
        }

        /// <summary>The About box text: prefix, then the version and legal text.</summary>
        public static string GetAboutBoxText(string prefix)
        {
            return prefix + DFExports.GetAboutText();
        }

        public static string DFGetDataFontName()
        {
            return DFRegistryAccess.GetDataFont().Name;
        }

        public static bool DFIsFontInstalled(string fontName)
        {
            return DFExports.IsFontInstalled(fontName);
        }

        /// <summary>The file of the item itemName of type itemType under the folder root.</summary>
        public static string ItemNameToFileName(VaultItemTypes itemType, string itemName, string root)
        {
            return DFExports.ItemNameToFileName((int)itemType, itemName, root);
        }

        /// <summary>The item name of the file fileName of type itemType under the folder root.</summary>
        public static string FileNameToItemName(VaultItemTypes itemType, string fileName, string root)
        {
            return DFExports.FileNameToItemName((int)itemType, fileName, root);
        }

        public static void AddEncryptExtension(ref string fileName)
        {
            DFExports.AddEncryptionExtension(ref fileName);
        }

        public static void RemoveEncryptExtension(ref string fileName)
        {
            DFExports.RemoveEncryptionExtension(ref fileName);
        }

        /// <summary>
        /// Guesses the fields of a delimited text file (delimiter and qualifier as UTF-16 code units) from its
        /// first sampleRows rows: each gets a name (from the header row when hasHeader), the type "String" and a
        /// length of at least defaultLength.
        /// </summary>
        public static bool GuessTextFileFields(string fileName, ushort delimiter, ushort qualifier, int sampleRows, int defaultLength,
            bool hasHeader, int encoding, bool useBOM, List<TextFileFieldInfo> fields, out string errMsg)
        {
            List<string> names = new List<string>();
            List<int> lengths = new List<int>();
            if (!DFExports.GuessTextFileFields(fileName, (char)delimiter, (char)qualifier, sampleRows, defaultLength, hasHeader,
                encoding, useBOM, names, lengths, out errMsg))
                return false;
            int startPos = 0;
            for (int i = 0; i < names.Count; i++)
            {
                TextFileFieldInfo field = new TextFileFieldInfo();
                field.name = names[i];
                field.type = "String";
                field.startPos = startPos;
                field.length = lengths[i];
                startPos += lengths[i];
                fields.Add(field);
            }
            return true;
        }

        /// <summary>Adds the length of the file's line end to recordLength.</summary>
        public static void AdjustRecordLengthForEOL(string fileName, int encoding, bool useBOM, ref int recordLength)
        {
            recordLength += DFExports.GetEndOfLineLength(fileName, encoding, useBOM);
        }
    }
}
