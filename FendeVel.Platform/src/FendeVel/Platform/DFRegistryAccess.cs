using System.Drawing;

namespace FendeVel.Platform
{
    public partial class DFRegistryAccess
    {
        /// <summary>The value of key in section of the program's settings, or "" when it is not set.</summary>
        public static string ReadIniFile(string section, string key)
        {
            return DFExports.dfReadIniFile(section, key);
        }

        /// <summary>Sets key in section of the program's settings.</summary>
        public static bool WriteIniFile(string section, string key, string value)
        {
            return DFExports.dfWriteIniFile(section, key, value) == 1;
        }

        /// <summary>The font that data is shown in.</summary>
        public static Font GetDataFont()
        {
            return DFExports.dfGetDataFont();
        }
    }
}
