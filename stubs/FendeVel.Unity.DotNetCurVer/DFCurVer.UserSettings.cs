// Stand-in for the native platform's DFCurVer: the user-settings read that the integration servers part
// calls by this name; it reads the same user.cfg as ReadUserConfigSetting.
namespace FendeVel.Unity.DotNetCurVer
{
    public static partial class DFCurVer
    {
        public static string ReadUserSettings(string section, string key) { return ReadUserConfigSetting(section, key); }
    }
}
