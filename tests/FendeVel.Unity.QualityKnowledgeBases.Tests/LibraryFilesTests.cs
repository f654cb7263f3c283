/*
 * Builds one QKBLocaleServiceImpl per test over a temporary QkbFolder and checks library-file
 * listing, name checks and default names, renaming and locale load errors. The constructor opens
 * three handles on the folder: a DMSQKB with read and edit rights, the Qkb engine singleton and a
 * library session. Dispose closes the session, releases the engine and then deletes the folder.
 * LocaleService stores each locale in the shared cache under its ID before creating the service,
 * so later services in the same test can look it up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Composite.Events;
using Xunit;

namespace FendeVel.Unity.QualityKnowledgeBases.Tests
{
    /// <summary>
    /// One locale of an open QKB as QKBLocaleService builds it (QKBLocaleServiceImpl over the engine and the library
    /// session, opened on the folder the way LoadQKB opens them): library files, names, load errors.
    /// Locales answer unlicensed (licence check), so data types and definitions stay behind it.
    /// </summary>
    public class LibraryFilesTests : IDisposable
    {
        private readonly QkbFolder folder = new QkbFolder();
        private readonly FendeVel.QKB.ISession session;
        private readonly DMSQKB qkb;
        /// <summary>
        /// Maps locale ID to locale and is shared by every service built in one test; LocaleService
        /// fills it.
        /// </summary>
        private readonly Dictionary<string, IQKBLocale> cache = new Dictionary<string, IQKBLocale>();

        public LibraryFilesTests()
        {
            qkb = new DMSQKB("K", "Test QKB", folder.Path) { HasPermissionToEdit = true, HasPermissionToRead = true };
            Qkb.Instance().Open(folder.Path, false);
            session = FendeVel.QKB.Session.Open(folder.Path);
        }

        public void Dispose()
        {
            session.Dispose();
            // Checked first so that Instance() is not called when no engine was opened.
            if (Qkb.InstanceExists()) Qkb.Instance().Release();
            folder.Dispose();
        }

        private QKBLocaleServiceImpl LocaleService(string iso, string name)
        {
            var locale = new QKBLocale(qkb, iso, name);
            cache[locale.ID] = locale;
            return new QKBLocaleServiceImpl(null, new EventAggregator(), null, session, locale, cache, new List<string>());
        }

        [Fact]
        public void Files_OfALocaleAndItsParents_SortedByLocaleThenName()
        {
            var impl = LocaleService("ENUSA", "English (United States)");
            // A clean load leaves ErrorLog empty, and building the service locks the QKB for this
            // process.
            Assert.Equal(string.Empty, impl.ErrorLog);
            Assert.True(qkb.IsLockedByThisProcess);

            // ENUSA's grammar files include those of its parent EN, sorted by locale (EN first)
            // and then by name.
            IList<IQKBFileEntity> files = impl.GetFiles("Grammar");
            Assert.Equal(new[] { "Names grammar", "US grammar" }, files.Select(f => f.Name).ToArray());
            Assert.Equal(new[] { "EN", "ENUSA" }, files.Select(f => f.Locale.ISOName).ToArray());
            Assert.Equal("Names grammar.gmr", files[0].ShortName);
            Assert.Equal("English", files[0].Locale.Name);
            // With no scheme files the result is an empty list, not null.
            Assert.Empty(impl.GetFiles("Scheme"));

            // From EN with SearchForRoot both grammar files are found, including the one owned by
            // the child ENUSA.
            var enOnly = LocaleService("EN", "English").GetFiles("Grammar", VaultFileFilter.SearchForRoot);
            Assert.Equal(2, enOnly.Count);
        }

        [Fact]
        public void FileNames_CheckedAcrossTheQKB_AndNewAndCopyNamesTakeLowestFreeNumber()
        {
            var impl = LocaleService("ENUSA", "English (United States)");
            // The duplicate check ignores case and spans the whole QKB, so 'names GRAMMAR' clashes
            // with EN's file even though the service is for ENUSA.
            Assert.Equal(CheckNameResult.Duplicated, impl.CheckFileName("names GRAMMAR", "Grammar"));
            Assert.Equal(CheckNameResult.OK, impl.CheckFileName("Other", "Grammar"));
            Assert.Equal(CheckNameResult.EndsWithPeriod, impl.CheckFileName("Other.", "Grammar"));
            // 300 characters is over the name length limit.
            Assert.Equal(CheckNameResult.TooLong, impl.CheckFileName(new string('x', 300), "Grammar"));

            string typeName = QKBLocaleServiceImpl.ConvertTypeToTypeName("Grammar");
            // Takes default number 1, so the next default name must use 2.
            folder.Write("grammar/first.gmr.qkb", "name=" + string.Format(Resources.DefaultQKBFileNameFmt, typeName, 1), "locale=ENUSA");
            Assert.Equal(string.Format(Resources.DefaultQKBFileNameFmt, typeName, 2), impl.CreateDefaultQKBFileName("Grammar"));

            IQKBFileEntity us = impl.GetFiles("Grammar").Single(f => f.Name == "US grammar");
            // Likewise, the copy suffix with 1 is taken, so the copy name gets suffix 2.
            folder.Write("grammar/copy.gmr.qkb", "name=US grammar" + string.Format(Resources.DefaultCopyNameSuffixFmt, 1), "locale=ENUSA");
            Assert.Equal("US grammar" + string.Format(Resources.DefaultCopyNameSuffixFmt, 2), impl.CreateDefaultCopyQKBFileName(us));
        }

        [Fact]
        public void RenamingAFile_IsSavedUnderTheNewName()
        {
            var impl = LocaleService("ENUSA", "English (United States)");
            IQKBFileEntity file = impl.GetFiles("Grammar").Single(f => f.Name == "US grammar");

            // Save persists the new name, and the next listing is sorted with it.
            file.Name = "Renamed grammar";
            file.Save();

            Assert.Equal(new[] { "Names grammar", "Renamed grammar" }, impl.GetFiles("Grammar").Select(f => f.Name).ToArray());
        }

        [Fact]
        public void LoadErrors_OfALocale_AreReportedWithItsPath()
        {
            // Adds an ENGBR locale under EN whose definition line makes the load report an error.
            folder.Write("locale/ENGBR.loc.qkb", "description=English (United Kingdom)", "parent=EN", "definition=4|Postcode|UK Match|o|0|||");
            var impl = LocaleService("ENGBR", "English (United Kingdom)");
            // Parent has no public setter, so it is set through reflection; the error path is
            // built from the QKB name, the parent locale and the locale ('Test QKB/English/English
            // (United Kingdom)').
            typeof(QKBLocale).GetProperty("Parent").SetValue(cache[QKBLocale.GetID(qkb, "ENGBR")], new QKBLocale(qkb, "EN", "English"), null);

            string log = impl.ErrorLog;

            // Only the formatted heading and its newline at the start of the log are checked; the
            // details after them are not.
            Assert.StartsWith(string.Format(Resources.QKBLoadingLocaleErrorLogText, "Test QKB/English/English (United Kingdom)") + Environment.NewLine, log);
        }
    }
}
