/*
 * Testing side of a node. It provides a settable status, information text and a testing name. Two
 * GetTestResult overloads test either one string value or a dictionary of named values, each at a
 * given sensitivity.
 */
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;
using System.ComponentModel;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels
{
    public interface INodeTestPM : IDefinitionNodePM, INotifyPropertyChanged
    {
        TestingStatus Status { get; set; }
        string Infomation { get; }
        string TestingName { get; }
        ITestResult GetTestResult(Dictionary<string, string> values, int sensitivity);
        ITestResult GetTestResult(string value, int sensitivity);
    }
}
