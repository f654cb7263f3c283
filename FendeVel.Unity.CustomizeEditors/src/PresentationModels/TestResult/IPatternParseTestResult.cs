/*
 * Test result that exposes a PatternSLNsContent for display.
 */
using System;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult
{
    public interface IPatternParseTestResult : ITestResult, IDisposable
    {
        PatternSLNsContent SLNsContent { get; }
    }
}
