// Stand-in for the native platform's current-version layer: the application's system-wide configuration
// settings (e.g. the data access layer's DAC/DISABLESYSCATENUM), kept in app.cfg beside the other settings.
namespace FendeVel.Unity.DotNetCurVer
{
    public static partial class DFCurVer
    {
        /// <summary>The value of a setting; "" when it is not set.</summary>
        public static string ReadSystemAppConfigSetting(string section, string key) { return Read("app.cfg", section, key) ?? ""; }

        public static int WriteSystemAppConfigSetting(string section, string key, string value) { return Write("app.cfg", section, key, value) ? 1 : 0; }
    }
}
