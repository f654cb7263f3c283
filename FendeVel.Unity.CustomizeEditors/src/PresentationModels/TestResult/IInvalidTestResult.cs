/*
 * Test result that carries a message describing why it is invalid.
 */
using System;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult
{
    public interface IInvalidTestResult : ITestResult, IDisposable
    {
        string InvalidMsg { get;}
    }
}
