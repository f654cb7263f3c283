/*
 * Test result with a rule count and a write-only current rule index.
 */
using System;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult
{
    public interface IRuleTestResultPM : ITestResult, IDisposable
    {
        int RuleCount { get; }
        int RuleIndex { set; }
    }
}
