/*
 * Small file-system and shell helpers. GetSpecialFolder builds a company/product folder under a
 * system special folder and creates it if absent. GetDefaultBrowserPath reads the executable
 * registered to open HTML files from the registry. TestGetHelp launches a local help page through
 * the shell and reports whether the launch succeeded.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace FendeVel.Platform.General
{
    /// <summary>Provides constants and simple operations related to GeneralIO</summary>
    public static class GeneralIO
    {
        /// <summary>Get the environment special folder</summary>
        public static String GetSpecialFolder(Environment.SpecialFolder eFolder, String CompanyName, String ProductFamily)
        {
            // The path is <special folder>\CompanyName\ProductFamily. CreateDirectory also creates
            // any missing intermediate folders.
            String strPath = String.Format("{0}\\{1}\\{2}", Environment.GetFolderPath(eFolder), CompanyName, ProductFamily);
            if (!Directory.Exists(strPath))
            {
                Directory.CreateDirectory(strPath);
            }
            return strPath;
        }

        /// <summary>Get the default browser path</summary>
        public static String GetDefaultBrowserPath()
        {
            String key = @"htmlfile\shell\open\command";
            RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(key, false);
            // The key's default value is read as a command line that begins with a quoted
            // executable. Splitting on '"' and taking element 1 returns the text inside the first
            // quotes: "\"C:\\b\\x.exe\" %1" gives C:\b\x.exe.
            return ((String)registryKey.GetValue(null, null)).Split('"')[1];
        }

        /// <summary>Try to get site wide help</summary>
        private static bool TestGetHelp(String helpFile)
        {
            String strdir = "FedSrvr\\User";
            String browserpath = GetDefaultBrowserPath();
            String strfile = "dfFedServer_CSH.html";
            String strHelp = @"C:\Program Files\FendeVel\Data Management Studio\2.1\doc";
            String strpath = String.Format(@"file:\\{0}\{1}\HTML\{2}", strHelp, strdir, strfile);

            bool rslt = false;
            try
            {
                // The file URL is handed to the shell. Any exception from the launch turns into a
                // false result.
                Process.Start(strpath);
                rslt = true;
            }
            catch (Exception)
            {
            }
            return rslt;
        }
    }
}
