/*
 * Runs definition nodes on a text input, checks the testing result that comes back, and checks the
 * equality rules of the cache keys for test results. Run is the shared path. It builds a container
 * that maps each output type's name to a result class, passes the input through the node's
 * GetUnparsedOutput, and resolves the result by the output's runtime type name. It then fills in
 * the input, model and sensitivity. The scheme tests open a fresh QKB folder on the Qkb singleton,
 * save schemes into it, and release the singleton in finally so the next test can open its own.
 */
using System.Data;
using System.IO;
using System.Linq;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.CustomizeEditors.Views.TestingView;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Unity;
using Xunit;

namespace FendeVel.Unity.CustomizeEditors.Tests
{
    /// <summary>
    /// Job E3/E7: a node is run on a test input and its output turned into the result the testing pane shows, the way
    /// NodePMBase.GetTestResult does it (engine output, then the ITestResult registered under the output's type name);
    /// results are cached by TestingMaterial keys.
    /// </summary>
    public class TestRunTests
    {
        /// <summary>
        /// Resolving by o.GetType().ToString() means only the two output types registered below can
        /// become results; a node whose output has another type makes Resolve fail. The three
        /// setters follow resolution because each Resolve of a RegisterType mapping creates a new
        /// result object.
        /// </summary>
        private static ITestResult Run(DefNode node, string input, int sensitivity)
        {
            Env.UseResources();
            var container = new UnityContainer();
            // The error service shows WPF message boxes; nothing here reaches it.
            container.RegisterInstance<IQKBErrorService>(null);
            // As CustomizeEditorsModule registers it.
            container.RegisterType<ITestResult, NodeMultiWordTransformTestResult>(typeof(OutputNodeMultiWordTransform).ToString());
            container.RegisterType<ITestResult, NodeSchemeMultiWordTransformTestResult>(typeof(OutputNodeSchemeMultiWordTransform).ToString());

            // The node receives the text wrapped as an unparsed input, together with the
            // sensitivity, which is 85 in every test here.
            var text = new InputUnparsed();
            text.SetText(input);
            Output o = node.GetUnparsedOutput(text, sensitivity);
            ITestResult res = container.Resolve<ITestResult>(o.GetType().ToString());
            res.InputValue = input;
            res.Model = o;
            res.Sensitivity = sensitivity;
            return res;
        }

        [Fact]
        public void RunningANodeFillsItsResultTableAndMarksChangedWords()
        {
            // The uppercase node splits the input into two words, and only the first differs from
            // its uppercase form. The test therefore expects input and output words paired row by
            // row, with row 0 alone marked changed.
            var res = (NodeMultiWordTransformTestResult)Run(new DefNodeNormalizationUppercase(), "john SMITH", 85);

            DataTable table = res.DataTable;
            Assert.Equal(new[] { "john", "SMITH" }, table.Rows.Cast<DataRow>().Select(r => (string)r[0]));
            Assert.Equal(new[] { "JOHN", "SMITH" }, table.Rows.Cast<DataRow>().Select(r => (string)r[1]));
            Assert.Equal(new[] { 0 }, res.ChangedRowIndexes);
            Assert.True(res.IsChanged);
            Assert.Equal(Properties.Resources.TestResultPaneChangedLabel, res.Label);
            // The view key is the data-table result interface's type name, not the result class's
            // own name.
            Assert.Equal(typeof(IDataTableTestResult).ToString(), res.ResultViewKey);
        }

        [Fact]
        public void AnEmptyInputIsNotProcessedAndSaysWhy()
        {
            // An empty input is expected to stop before any processing: no rows, the stop-flag
            // message as the log, and the no-change label.
            var res = (NodeMultiWordTransformTestResult)Run(new DefNodeNormalizationUppercase(), "", 85);

            Assert.False(res.IsNeedProceessing);
            Assert.Equal(0, res.DataTable.Rows.Count);
            Assert.Equal(Properties.Resources.DefinitionEditorTestingResultStopFlagPreventedProcessing, res.Log);
            Assert.Equal(Properties.Resources.TestResultPaneNoChangedLabel, res.Label);
        }

        /// <summary>A scheme made and saved the way the scheme editor does it, in the QKB the engine has open.</summary>
        private static string SaveScheme(string qkb, string name, params string[] data)
        {
            // The QKB path is the folder that OpenQkb opened, so the engine sees the scheme.
            // Settings are saved before entries.
            var scheme = new Scheme(null, new CustomizeDataAccessService(null, null)) { Name = name, QKBPath = qkb, FilePath = "", Locale = "ENUSA" };
            string err;
            Assert.True(scheme.SaveSettings(out err), err);
            // Each phrase is paired with its invariant-culture uppercase, so "New York" is stored
            // as ("New York", "NEW YORK").
            Assert.True(scheme.SaveEntries(data.Select(d => new StringPair(d, d.ToUpperInvariant())).ToList(), out err), err);
            // The short name is what SetLibrary takes and what GetLibrary is later compared with.
            return scheme.ShortName;
        }

        private static string OpenQkb()
        {
            // A random name under the temp folder gives each test its own empty QKB folder.
            string qkb = Path.Combine(Path.GetTempPath(), "qkb-" + Path.GetRandomFileName());
            Directory.CreateDirectory(qkb);
            // Both callers pair this with Qkb.Instance().Release() in a finally block, because the
            // instance is shared by the whole process.
            Qkb.Instance().Open(qkb, true);
            return qkb;
        }

        [Fact]
        public void ASchemeExtractionNodeTakesTheSchemesPhrasesIntoItsToken()
        {
            var node = new DefNodeLibSchemeExtraction();
            node.SetLibrary(SaveScheme(OpenQkb(), "Cities", "New York", "LA"));
            node.SetToken("City");
            try
            {
                // Matching is expected to ignore case, because the lowercase "new york" in the
                // input matches the stored "New York".
                var res = (NodeSchemeMultiWordTransformTestResult)Run(node, "I live in new york near LA", 85);

                Assert.True(res.IsChanged);
                Assert.Equal(new[] { "new york", "LA" }, res.Result.Select(r => r.ExtractedPhrase));
                Assert.All(res.Result, r => Assert.Equal("City", r.Token));
                // The second result, for "LA", lists the runs it was given: the text split around
                // the first phrase, with that phrase already marked discarded.
                Assert.Equal(new[] { "I live in ", "new york", " near LA" }, res.Result[1].Inputs.Select(i => i.Key));
                Assert.Equal(WordRunStatus.WORD_RUN_DISCARDED, res.Result[1].Inputs[1].Value);
            }
            finally { Qkb.Instance().Release(); }
        }

        [Fact]
        public void InAGroupOfSchemeExtractionsAPhraseGoesToTheFirstSchemeThatHasIt()
        {
            string qkb = OpenQkb();
            var group = new GroupLibSchemeExtraction();
            // AddNode(null) adds the first node. The second call passes cities, the node that
            // states is added after.
            var cities = (DefNodeLibSchemeExtraction)group.AddNode(null);
            cities.SetLibrary(SaveScheme(qkb, "Cities", "New York"));
            cities.SetToken("City");
            var states = (DefNodeLibSchemeExtraction)group.AddNode(cities);
            states.SetLibrary(SaveScheme(qkb, "States", "New York", "California"));
            states.SetToken("State");
            try
            {
                // Both schemes hold "New York", so the expected City token for it shows that the
                // earlier node wins; "california" is only in States.
                var res = (NodeSchemeMultiWordTransformTestResult)Run(group, "new york california", 85);

                // Each result is flattened to phrase|token|scheme, so that phrase, token and
                // scheme short name are compared in one assertion.
                Assert.Equal(new[] { "new york|City|" + cities.GetLibrary(), "california|State|" + states.GetLibrary() },
                    res.Result.Select(r => r.ExtractedPhrase + "|" + r.Token + "|" + r.Scheme));
            }
            finally { Qkb.Instance().Release(); }
        }

        private static DataRow Row(params object[] values)
        {
            // One untyped column is added per value; Rows.Add returns the new row, which stays in
            // this table.
            var table = new DataTable();
            foreach (var v in values) table.Columns.Add();
            return table.Rows.Add(values);
        }

        [Fact]
        public void CacheKeysMatchOnValuesSensitivityRuleAndNode()
        {
            // A key combines a row's values, a sensitivity, a rule string and a node number. Each
            // NotEqual below changes one of these, and the last changes the number of values.
            var key = new TestingMaterial(Row("john", "smith"), 85, "0/2", 7);

            Assert.Equal(key, new TestingMaterial(Row("john", "smith"), 85, "0/2", 7));
            // Equal keys must also hash equally, or a dictionary lookup by an equal key would
            // miss.
            Assert.Equal(key.GetHashCode(), new TestingMaterial(Row("john", "smith"), 85, "0/2", 7).GetHashCode());
            Assert.NotEqual(key, new TestingMaterial(Row("john", "smyth"), 85, "0/2", 7));
            Assert.NotEqual(key, new TestingMaterial(Row("john", "smith"), 75, "0/2", 7));
            Assert.NotEqual(key, new TestingMaterial(Row("john", "smith"), 85, "1/2", 7));
            Assert.NotEqual(key, new TestingMaterial(Row("john", "smith"), 85, "0/2", 8));
            Assert.NotEqual(key, new TestingMaterial(Row("john"), 85, "0/2", 7));
        }

        [Fact]
        public void CacheKeyKeepsTheRowAsItWasWhenTested()
        {
            DataRow row = Row("john");
            var key = new TestingMaterial(row, 85, "0/0", 7);
            var cache = new System.Collections.Generic.Dictionary<TestingMaterial, string> { { key, "result" } };

            // The row is changed after the key has been stored in the dictionary.
            row[0] = "jane";

            // A fresh row holding the old value still finds the entry, while the changed row does
            // not. The test expects the key to keep the values as they were when it was built.
            Assert.True(cache.ContainsKey(new TestingMaterial(Row("john"), 85, "0/0", 7)));
            Assert.False(cache.ContainsKey(new TestingMaterial(row, 85, "0/0", 7)));
        }
    }
}
