using System;
using System.Collections.Generic;
using System.IO;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Lists the library files of the loaded QKB. Each kind of library sits in the QKB's folder for its
    /// vault item type, named as DFHelpers.ItemNameToFileName names it plus the encryption extension
    /// (item.kind.qkb); an item's name is its file name without those extensions, and its long
    /// description is kept in the file.
    /// </summary>
    public class VaultAccess
    {
        public void GetChopTables(List<VaultFileInfo> files, BlueFusion bf, bool clear)
        {
            GetFiles(VaultItemTypes.ChopTable, files, bf, clear);
        }

        public void GetGrammars(List<VaultFileInfo> files, BlueFusion bf, bool clear)
        {
            GetFiles(VaultItemTypes.Grammar, files, bf, clear);
        }

        public void GetRegexlibs(List<VaultFileInfo> files, BlueFusion bf, bool clear)
        {
            GetFiles(VaultItemTypes.RegexLib, files, bf, clear);
        }

        public void GetVocabs(List<VaultFileInfo> files, BlueFusion bf, bool clear)
        {
            GetFiles(VaultItemTypes.Vocabulary, files, bf, clear);
        }

        public string GetQKBFileDesc(string fileName, BlueFusion bf)
        {
            return ItemName(fileName);
        }

        public string GetQKBFileLongDesc(string fileName, BlueFusion bf)
        {
            string desc, longDesc;
            bf.GetVaultFileInfo(fileName, out desc, out longDesc);
            return longDesc;
        }

        /// <summary>The folder of a kind of library in the QKB.</summary>
        public static string GetFolder(VaultItemTypes type, BlueFusion bf)
        {
            return Path.GetDirectoryName(DFHelpers.ItemNameToFileName(type, "x", bf.GetQKBPath()));
        }

        /// <summary>The item name of a library file: its name without the encryption and kind extensions.</summary>
        public static string ItemName(string fileName)
        {
            return Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(fileName ?? ""));
        }

        private void GetFiles(VaultItemTypes type, List<VaultFileInfo> files, BlueFusion bf, bool clear)
        {
            if (clear)
                files.Clear();
            string dir = GetFolder(type, bf);
            if (!Directory.Exists(dir))
                return;
            string[] names = Directory.GetFiles(dir, "*" + (type == VaultItemTypes.Vocabulary ? ParseToolForm.EncryptExtensionVocab : ParseToolForm.EncryptExtension));
            Array.Sort(names, StringComparer.OrdinalIgnoreCase);
            foreach (string f in names)
            {
                VaultFileInfo info = new VaultFileInfo();
                info.fileName = f;
                info.fileDesc = ItemName(f);
                files.Add(info);
            }
        }
    }
}
