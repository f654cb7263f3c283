/*
 * Tests the platform layer. ArchitectEngine frequency distributions are checked over delimited,
 * fixed-width and ODBC sources. DFHelpers is checked for field guessing, time conversion and the
 * mapping between item names and files. Settings, licensing, Unicode character data and file
 * encodings are also covered. TempFiles points the DFEXPORTS_INI variable at a new empty ini file
 * when it is built, and deletes every file it wrote on Dispose. Because xUnit builds a new test
 * class instance for each test, each test gets its own settings file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FendeVel.Platform;
using Xunit;

namespace FendeVel.Platform.Tests
{
    /// <summary>Settings go to a file of the test's own; temporary files are removed afterwards.</summary>
    public class TempFiles : IDisposable
    {
        /// <summary>
        /// Holds every path written through Write, so that Dispose can delete them.
        /// </summary>
        private readonly List<string> files = new List<string>();

        public TempFiles()
        {
            // The settings file starts empty, which is why reading an unset key returns an empty
            // string.
            Environment.SetEnvironmentVariable("DFEXPORTS_INI", Write("", ".ini"));
        }

        public string Write(string text, string extension = ".txt", Encoding encoding = null)
        {
            // Uses a random name in the temp folder plus the given extension, so that parallel or
            // repeated tests do not collide.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
            // The default is UTF-8 without a byte order mark. This is why a file written with no
            // encoding makes GuessUnicodeEncoding return -1.
            File.WriteAllText(path, text, encoding ?? new UTF8Encoding(false));
            files.Add(path);
            return path;
        }

        public void Dispose()
        {
            // The variable is cleared before the files go, so nothing later reads a deleted
            // settings file.
            Environment.SetEnvironmentVariable("DFEXPORTS_INI", null);
            foreach (string file in files)
                File.Delete(file);
        }
    }

    public class ArchitectEngineTests : IDisposable
    {
        private readonly TempFiles temp = new TempFiles();
        private readonly ArchitectEngine engine = new ArchitectEngine();

        public void Dispose()
        {
            // The engine is released before the temporary files and the settings variable go away.
            engine.Dispose();
            temp.Dispose();
        }

        /// <summary>
        /// Reads the arguments as triples of name, start and length. For example, ("id", 1, 2,
        /// "city", 3, 6) gives two fields. The count must be a multiple of three.
        /// </summary>
        private static List<TextFileFieldInfo> Layout(params object[] nameStartLength)
        {
            List<TextFileFieldInfo> fields = new List<TextFileFieldInfo>();
            for (int i = 0; i < nameStartLength.Length; i += 3)
                fields.Add(new TextFileFieldInfo { name = (string)nameStartLength[i], startPos = (int)nameStartLength[i + 1], length = (int)nameStartLength[i + 2] });
            return fields;
        }

        /// <summary>
        /// Keeps the list's order, so the assertions check both the counts and the order in which
        /// the engine returns values.
        /// </summary>
        private static string Dist(List<FreqInfo> freq)
        {
            List<string> parts = new List<string>();
            foreach (FreqInfo info in freq)
                parts.Add(info.value + "=" + info.count);
            return string.Join(",", parts);
        }

        [Fact]
        public void FrequenciesOfADelimitedFileField()
        {
            // The quoted value keeps its comma as one field. The value " Denver " has spaces that
            // are dropped because whitespace is not kept here.
            string file = temp.Write("name,city\n\"Lee, Ann\",Boston\nBo, Denver \nCy,Boston\n");
            string err = "";
            List<FreqInfo> freq = new List<FreqInfo>();
            Assert.True(engine.Initialize(out err));
            Assert.NotEqual(IntPtr.Zero, engine.GetEnginePtr());
            // As these tests use them, the arguments after the layout are: delimiter, text
            // qualifier, header rows to skip (1 here), keep whitespace, row limit (0 meaning no
            // limit here), a flag, code page 65001 for UTF-8, and the field to count. Boston, with
            // 2, comes before Denver, with 1.
            Assert.True(engine.GenerateFreqDist(file, Layout("name", 0, 0, "city", 0, 0), ",", "\"", 1, false, 0, true, 65001, "city", freq, ref err), err);
            Assert.Equal("Boston=2,Denver=1", Dist(freq));

            freq.Clear();
            Assert.True(engine.GenerateFreqDist(file, Layout("name", 0, 0, "city", 0, 0), ",", "\"", 1, false, 0, true, 65001, "name", freq, ref err));
            // All three names tie at 1. They come back in value order, with the quoted comma
            // intact.
            Assert.Equal("Bo=1,Cy=1,Lee, Ann=1", Dist(freq));
        }

        [Fact]
        public void FrequenciesKeepWhitespaceOnlyWhenAskedAndStopAtTheRowLimit()
        {
            string file = temp.Write("a\n b\nb\nb\nc\n");
            string err = "";
            List<FreqInfo> freq = new List<FreqInfo>();
            // With no header skipped and a limit of 3 rows, only a, " b" and b are counted.
            // Because whitespace is kept, " b" stays distinct from b and sorts first, since a
            // space precedes letters.
            Assert.True(engine.GenerateFreqDist(file, Layout("f", 0, 0), ",", "", 0, true, 3, true, 0, "f", freq, ref err));
            Assert.Equal(" b=1,a=1,b=1", Dist(freq));

            freq.Clear();
            // A field name that is not in the layout fails, and the error names the field.
            Assert.False(engine.GenerateFreqDist(file, Layout("f", 0, 0), ",", "", 0, false, 0, true, 0, "missing", freq, ref err));
            Assert.Contains("missing", err);
        }

        [Fact]
        public void FrequenciesAreCappedAtTheMostFrequentTenThousand()
        {
            // The value x appears twice and 10,000 other values appear once each, giving 10,001
            // distinct values. The result holds 10,000 of them, with x first.
            StringBuilder text = new StringBuilder("x\nx\n");
            for (int i = 0; i < 10000; i++)
                text.Append('v').Append(i).Append('\n');
            string err = "";
            List<FreqInfo> freq = new List<FreqInfo>();
            Assert.True(engine.GenerateFreqDist(temp.Write(text.ToString()), Layout("f", 0, 0), ",", "", 0, false, 0, true, 0, "f", freq, ref err));
            Assert.Equal(10000, freq.Count);
            Assert.Equal("x", freq[0].value);
            Assert.Equal(2, freq[0].count);
        }

        [Fact]
        public void FrequenciesOfAFixedWidthField()
        {
            string file = temp.Write("01Boston\r\n02Denver\r\n03Boston\r\n");
            string err = "";
            int recordLength = 8;
            // Each record is 8 characters plus CR LF, so the length grows from 8 to 10.
            DFHelpers.AdjustRecordLengthForEOL(file, 0, true, ref recordLength);
            Assert.Equal(10, recordLength);
            List<FreqInfo> freq = new List<FreqInfo>();
            // Fixed-width start positions are 1-based here. The id field takes characters 1 to 2
            // ("01"), and city takes 3 to 8.
            Assert.True(engine.GenerateFreqDist(file, Layout("id", 1, 2, "city", 3, 6), recordLength, 0, 0, false, true, 0, "city", freq, ref err), err);
            Assert.Equal("Boston=2,Denver=1", Dist(freq));

            // A record too short for the field is an error unless truncation is allowed.
            string shortFile = temp.Write("01Bost");
            freq.Clear();
            // The record "01Bost" ends inside city. Without the truncation flag this fails; with
            // it, the short value Bost is counted.
            Assert.False(engine.GenerateFreqDist(shortFile, Layout("city", 3, 6), 8, 0, 0, false, true, 0, "city", freq, ref err));
            Assert.True(engine.GenerateFreqDist(shortFile, Layout("city", 3, 6), 8, 0, 0, true, true, 0, "city", freq, ref err));
            Assert.Equal("Bost=1", Dist(freq));
        }

        /// <summary>
        /// Needs an ODBC data source named ProgramTest with a customers table holding id, name and
        /// city.
        /// </summary>
        [Fact]
        public void DataSourcesAndFrequenciesOfATableOverOdbc()
        {
            string err;
            List<DSNInfo> dsns = new List<DSNInfo>();
            Assert.True(engine.GetDSNList(dsns, out err), err);
            Assert.Contains(dsns, d => d.name == "ProgramTest" && d.type == 1);

            string connect;
            Assert.True(engine.GetConnectString("ProgramTest", 1, out connect, out err), err);
            List<string> fields = new List<string>();
            Assert.True(engine.GetFieldNames("ProgramTest", "", "", "customers", connect, false, fields, out err), err);
            Assert.Equal(new[] { "id", "name", "city" }, fields);

            List<FreqInfo> freq = new List<FreqInfo>();
            string freqErr = "";
            Assert.True(engine.GenerateFreqDist("ProgramTest", "", "", "customers", "city", connect, false, freq, ref freqErr), freqErr);
            Assert.Equal("Boston=2,Denver=1", Dist(freq));

            Assert.True(engine.TestSQLQuery(connect, "SELECT name FROM customers", false, out err), err);
            // A bad query fails with a non-empty error. An unknown data source fails and leaves
            // the connect string empty.
            Assert.False(engine.TestSQLQuery(connect, "SELECT nothing FROM nowhere", false, out err));
            Assert.NotEqual("", err);
            Assert.False(engine.GetConnectString("NoSuchSource", 1, out connect, out err));
            Assert.Equal("", connect);
        }
    }

    public class HelperTests : IDisposable
    {
        private readonly TempFiles temp = new TempFiles();

        public void Dispose()
        {
            temp.Dispose();
        }

        [Fact]
        public void GuessesTheFieldsOfADelimitedFile()
        {
            string file = temp.Write("id;name\n1;\"Ann; Lee\"\n22;Bo\n");
            List<TextFileFieldInfo> fields = new List<TextFileFieldInfo>();
            string err;
            // The semicolon inside the quotes does not split the field, so the name field is 8
            // characters wide ("Ann; Lee") and starts at 3.
            Assert.True(DFHelpers.GuessTextFileFields(file, ';', '"', 10, 3, true, 65001, true, fields, out err), err);
            Assert.Equal(2, fields.Count);
            Assert.Equal("id", fields[0].name);
            Assert.Equal(3, fields[0].length);
            Assert.Equal("name", fields[1].name);
            Assert.Equal(8, fields[1].length);
            Assert.Equal(3, fields[1].startPos);

            fields.Clear();
            // With the header flag off, the fields are named Field1 and Field2. A file that does
            // not exist makes the call fail.
            Assert.True(DFHelpers.GuessTextFileFields(file, ';', '"', 1, 0, false, 65001, true, fields, out err));
            Assert.Equal("Field1,Field2", fields[0].name + "," + fields[1].name);
            Assert.False(DFHelpers.GuessTextFileFields(file + ".none", ';', '"', 1, 0, false, 0, true, fields, out err));
        }

        [Fact]
        public void SecondsBecomeLocalTimeKeepingOnlyTheLow32Bits()
        {
            // The epoch is converted to local time, so the expected values follow the machine's
            // time zone.
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            Assert.Equal(epoch.AddSeconds(90), (DateTime)DFHelpers.SecondsToDateTime("90"));
            // 4294967297 is 2^32 + 1. Keeping the low 32 bits leaves 1 second.
            Assert.Equal(epoch.AddSeconds(1), (DateTime)DFHelpers.SecondsToDateTime("4294967297"));
            Assert.Throws<FormatException>(() => DFHelpers.SecondsToDateTime("soon"));
        }

        [Fact]
        public void SettingsAndInstallInformation()
        {
            // An unset key reads as an empty string. The later read uses the lower-case section
            // name, so section lookup ignores case.
            Assert.Equal("", DFRegistryAccess.ReadIniFile("Grammar Editor", "AllowFormatChange"));
            Assert.True(DFRegistryAccess.WriteIniFile("Grammar Editor", "AllowFormatChange", "Yes"));
            Assert.Equal("Yes", DFRegistryAccess.ReadIniFile("grammar editor", "AllowFormatChange"));
            Assert.Equal(AppDomain.CurrentDomain.BaseDirectory, DFRegistryAccess.GetExePath());
        }

        [Fact]
        public void ItemNamesAndTheirFilesMapBothWays()
        {
            // The slash becomes an underscore, and vocabulary items go in the vocab folder with
            // the .vcb extension.
            string file = DFHelpers.ItemNameToFileName(VaultItemTypes.Vocabulary, "My/Vocab", "qkb");
            Assert.Equal(Path.Combine("qkb", "vocab", "My_Vocab.vcb"), file);
            DFHelpers.AddEncryptExtension(ref file);
            // Adding the encryption extension twice still gives one .qkv suffix.
            // FileNameToItemName strips both the .qkv and .vcb extensions.
            DFHelpers.AddEncryptExtension(ref file);
            Assert.Equal(Path.Combine("qkb", "vocab", "My_Vocab.vcb.qkv"), file);
            Assert.Equal("My_Vocab", DFHelpers.FileNameToItemName(VaultItemTypes.Vocabulary, file, "qkb"));
            DFHelpers.RemoveEncryptExtension(ref file);
            Assert.Equal(Path.Combine("qkb", "vocab", "My_Vocab.vcb"), file);
        }

        [Fact]
        public void TheLicenceIsRefused()
        {
            Licensing licensing = new Licensing();
            licensing.Initialize();
            string err = "";
            // The test environment refuses this feature with a message. FreeLicense is called even
            // after the refusal.
            Assert.False(licensing.CheckLicense(Features.DataNormCluster, ref err));
            Assert.NotEqual("", err);
            licensing.FreeLicense(Features.DataNormCluster);
        }

        [Fact]
        public void UnicodeCharacterData()
        {
            using (UnicodeInfo info = new UnicodeInfo())
            {
                Assert.True(info.IsCtrlChar(0x0A));
                Assert.False(info.IsCtrlChar('A'));
                Assert.True(info.CharExists('A'));
                // 0xD800 is a surrogate and 0x0378 is unassigned, so neither exists as a
                // character.
                Assert.False(info.CharExists(0xD800));
                Assert.False(info.CharExists(0x0378));
                // Surrogates are no characters; private-use code points are.
                Assert.Equal(3, info.NumCharsInBlock(0xDFFE, 0xE002));
                Assert.Equal(1, info.GetCharPosInBlock(0xDFFE, 0xE002, 0xE001));
                Assert.Equal(-1, info.GetCharPosInBlock(0xDFFE, 0xE002, 0xDFFF));
                Assert.Equal(-1, info.GetCharPosInBlock(0xDFFE, 0xE002, 0xE003));
                string name;
                info.GetUnicodeName(0x41, out name);
                Assert.Equal("U+0041", name);
            }
        }

        [Fact]
        public void EncodingsAndTheByteOrderMarkGuess()
        {
            using (FileEncoding encoding = new FileEncoding())
            {
                Assert.True(encoding.GetNumEncodings() > 0);
                List<int> pages = new List<int>();
                for (int i = 0; i < encoding.GetNumEncodings(); i++)
                    pages.Add(encoding.GetEncodingVal(i));
                Assert.Contains(65001, pages);
                Assert.NotEqual("", encoding.GetEncodingDesc(pages.IndexOf(65001)));
            }
            // The byte order mark decides the result: 65001 for UTF-8, 1200 for little-endian
            // UTF-16 and 1201 for big-endian UTF-16. With no mark, the result is -1.
            Assert.Equal(65001, FileEncoding.GuessUnicodeEncoding(temp.Write("a", ".txt", new UTF8Encoding(true))));
            Assert.Equal(1200, FileEncoding.GuessUnicodeEncoding(temp.Write("a", ".txt", new UnicodeEncoding(false, true))));
            Assert.Equal(1201, FileEncoding.GuessUnicodeEncoding(temp.Write("a", ".txt", new UnicodeEncoding(true, true))));
            Assert.Equal(-1, FileEncoding.GuessUnicodeEncoding(temp.Write("a")));
        }
    }
}
