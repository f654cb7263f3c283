/*
 * Saves a one-entry scheme into a temp QKB opened through Qkb.Instance and builds a scheme
 * extraction group whose one node uses that scheme but has no token. It runs the group over a
 * sentence and checks that the test result lists no row twice. The QKB is released in finally, so
 * it is released even when an assertion fails.
 */
using System.IO;
using System.Linq;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Unity;
using Xunit;

namespace FendeVel.Unity.CustomizeEditors.Tests
{
    /// <summary>
    /// Job E3: a group of scheme extractions' test result, made the way NodePMBase.GetTestResult makes it, lists each
    /// distinct item once.
    /// </summary>
    public class SchemeResultTests
    {
        [Fact]
        public void AGroupWhoseNodeHasNoTokenYetListsEachResultItemOnce()
        {
            string qkb = Path.Combine(Path.GetTempPath(), "qkb-" + Path.GetRandomFileName());
            Directory.CreateDirectory(qkb);
            Qkb.Instance().Open(qkb, true);
            try
            {
                var scheme = new Scheme(null, new CustomizeDataAccessService(null, null)) { Name = "Cities", QKBPath = qkb, FilePath = "", Locale = "ENUSA" };
                string err;
                Assert.True(scheme.SaveSettings(out err), err);
                // The single entry maps "New York" to "NEW YORK", while the input below is lower
                // case.
                Assert.True(scheme.SaveEntries(new[] { new StringPair("New York", "NEW YORK") }.ToList(), out err), err);
                var group = new GroupLibSchemeExtraction();
                // AddNode(null) returns the new node, which gets its library from the scheme's
                // short name. No token is set on it.
                var cities = (DefNodeLibSchemeExtraction)group.AddNode(null);
                cities.SetLibrary(scheme.ShortName);

                Env.UseResources();
                var container = new UnityContainer();
                container.RegisterInstance<IQKBErrorService>(null);
                var text = new InputUnparsed();
                text.SetText("I live in new york");
                // The result view model is resolved from a container holding only a null error
                // service.
                var res = container.Resolve<NodeSchemeMultiWordTransformTestResult>();
                res.InputValue = "I live in new york";
                res.Model = group.GetUnparsedOutput(text, 85);

                // Each row becomes one string of its inputs, phrase, scheme and token, with
                // "(none)" for a missing token. Rows therefore count as equal only when all of
                // these match.
                var items = res.Result.Select(r => string.Join("|", r.Inputs.Select(i => i.Key + ":" + i.Value))
                    + "|" + r.ExtractedPhrase + "|" + r.Scheme + "|" + (r.Token ?? "(none)")).ToList();
                // A non-empty list keeps the Distinct comparison from passing on nothing.
                Assert.NotEmpty(items);
                Assert.Equal(items.Distinct(), items);
            }
            finally { Qkb.Instance().Release(); }
        }
    }
}
