/*
 * Runs DelimiterFileImporter over a small semicolon-delimited UTF-8 file. The file has a header
 * line, three rows, and one quoted field that contains the delimiter. xUnit makes a new instance
 * for each test, so each test gets its own file from the constructor and has it deleted by
 * Dispose. The Importer subclass calls the importer's own Import step directly and returns the
 * table it fills, skipping the wizard's waiting.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using FendeVel.Controls.Wizard;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.FileImportWizard;
using Xunit;

namespace FendeVel.Unity.CustomizeEditors.Tests
{
    /// <summary>
    /// Job F3: test input imported from a delimited file, the way the file wizard does it (FileChooseWizardPagePresenter:
    /// an importer over the file, the chosen fields, a row limit). ImportData only waits under a WPF wait cursor for the
    /// importer's background work, so the tests run that work (Import) themselves.
    /// </summary>
    public class ImportTests : IDisposable
    {
        private class Importer : DelimiterFileImporter
        {
            /// <summary>
            /// Code page 65001 is UTF-8, the encoding the file is written in. Skip count, delimiter
            /// and qualifier are passed through unchanged.
            /// </summary>
            public Importer(string path, int skip, char delimiter, char qualifier)
                : base(path, new EncodingInfoPM(new EncodingInfo(65001, "UTF-8")), skip, delimiter, qualifier) { }

            public DataTable Run()
            {
                // The import runs synchronously on the test thread with an empty DoWorkEventArgs,
                // where a background worker would otherwise run it.
                Import(this, new DoWorkEventArgs(null));
                return data;
            }
        }

        private readonly string file = Path.Combine(Path.GetTempPath(), "ce-import-" + Guid.NewGuid().ToString("N") + ".csv");

        public ImportTests()
        {
            Env.UseResources();
            // With a skip of 1 the tests expect john as the first data row and two available
            // fields.
            File.WriteAllText(file, "name;city\njohn;paris\n\"smith; jr\";rome\nann;oslo\n");
        }

        public void Dispose() { File.Delete(file); }

        /// <summary>
        /// Each cell is cast to string, so a DBNull cell would throw here rather than compare.
        /// </summary>
        private static string[] Column(DataTable table, int i) { return table.Rows.Cast<DataRow>().Select(r => (string)r[i]).ToArray(); }

        [Fact]
        public void ChosenFieldsBecomeColumnsInTheChosenOrder()
        {
            using (var importer = new Importer(file, 1, ';', '"'))
            {
                Assert.Equal(2, importer.AvailableFields.Count);
                // The fields are chosen in reverse, so city must come out as column 0.
                importer.ImportedFields = new[] { importer.AvailableFields[1], importer.AvailableFields[0] };

                DataTable table = importer.Run();

                Assert.True(importer.ImportSucceed, importer.ErrorMsg);
                Assert.Equal(new[] { "paris", "rome", "oslo" }, Column(table, 0));
                // The quoted "smith; jr" must stay one field, without its quotes.
                Assert.Equal(new[] { "john", "smith; jr", "ann" }, Column(table, 1));
            }
        }

        [Fact]
        public void ThePreviewReadsNoMoreThanTheRowLimit()
        {
            using (var importer = new Importer(file, 1, ';', '"'))
            {
                importer.ImportedFields = new[] { importer.AvailableFields[0] };
                // A limit of 2 should stop the read after john and "smith; jr".
                importer.MaxRowCount = 2;

                Assert.Equal(new[] { "john", "smith; jr" }, Column(importer.Run(), 0));
            }
        }

        [Fact]
        public void AFileThatCannotBeReadLeavesNoFieldsAndSaysWhy()
        {
            // For a missing file the constructor must not throw. It should leave no fields and set
            // an error message.
            using (var importer = new Importer(file + ".missing", 0, ';', '"'))
            {
                Assert.Empty(importer.AvailableFields);
                Assert.False(importer.ImportSucceed);
                Assert.False(string.IsNullOrEmpty(importer.ErrorMsg));
            }
        }
    }
}
