using System;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult
{
    /// <summary>The matchcode layout node's result: one tree row per rule, its matchcodes beneath.</summary>
    public interface ITreeDataTableMatchcodeLayoutTestResult : ITestResult, IDisposable
    {
    }
}
