using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using FendeVel.Unity.CustomizeEditors.Utils;
using Xunit;

namespace FendeVel.Unity.CustomizeEditors.Tests
{
    /// <summary>
    /// Job A5: a library file opens in its external editor, started the way QKBFileLegacyEditorWrapper.OpenEditor
    /// starts it: the tool chosen by the file's extension, from the folder the settings file names under
    /// ENVIRONMENT/AppPath, with the tool's command line. The tools here are small scripts that write down
    /// their name and arguments.
    /// </summary>
    public class LaunchTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ce-tools-" + Guid.NewGuid().ToString("N"));
        private readonly string ini;

        public LaunchTests()
        {
            Directory.CreateDirectory(dir);
            ini = Path.Combine(dir, "settings.ini");
            File.WriteAllText(ini, "[ENVIRONMENT]\nAppPath=" + dir + "/\n");
            Environment.SetEnvironmentVariable("DFEXPORTS_INI", ini);
            foreach (string exe in new[] { "GmrEdit.exe", "SchBld.exe", "VcbEdit.exe", "Unknown" })
            {
                string path = Path.Combine(dir, exe);
                File.WriteAllText(path, "#!/bin/sh\n{ echo \"$(basename \"$0\")\"; for a in \"$@\"; do echo \"$a\"; done; } > \"" + dir + "/ran.txt\"\n");
                Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("DFEXPORTS_INI", null);
            Directory.Delete(dir, true);
        }

        private string[] Open(string file, string qkb, string locale)
        {
            var ended = new ManualResetEvent(false);
            Process proc = new ExternalTools().LaunchToolApplication(ExternalTools.GetApplicationByExtension(file), file, qkb, locale,
                (s, e) => ended.Set());
            Assert.True(ended.WaitOne(10000), "the tool's end was not reported");
            proc.WaitForExit();
            return File.ReadAllLines(Path.Combine(dir, "ran.txt"));
        }

        [Theory]
        [InlineData("/qkb dir/grammars/name.gmr.1.dat", "/qkb dir", "GmrEdit.exe|-A|OPEN|-F|/qkb dir/grammars/name.gmr.1.dat|-Q|/qkb dir")]
        [InlineData("/q/s.sch.2.dat", "/q", "SchBld.exe|-A|OPEN|-T|SCHEME|-F|/q/s.sch.2.dat|-Q|/q")]
        [InlineData("/q/v.vcb.1.dat", "/q", "VcbEdit.exe|-A|OPEN|-F|/q/v.vcb.1.dat|-Q|/q")]
        [InlineData("/q/readme.txt", "/q", "Unknown|/q/readme.txt")]
        public void TheExtensionPicksTheToolAndItsCommandLine(string file, string qkb, string expected)
        {
            Assert.Equal(expected.Split('|'), Open(file, qkb, "ENUSA"));
        }
    }
}
