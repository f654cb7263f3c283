/*
 * Disposable result of a node test. It holds the tested node, the input value and the sensitivity,
 * and accepts a write-only model. It exposes a change flag, a label, a result view key and a log,
 * and GenerateViewPM builds its view model.
 */
using System;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels
{
    public interface ITestResult : IDisposable
    {
        INodeTestPM NodePM
        {
            get;
            set;
        }
        object InputValue
        {
            get;
            set;
        }
        int Sensitivity
        {
            get;
            set;
        }
        object Model
        {
            set;
        }
        bool IsChanged
        {
            get;
        }
        /// <summary>
        /// Gets the label.
        /// </summary>
        /// <value>The label.</value>
        string Label
        {
            get;
        }
        string ResultViewKey
        {
            get;
        }
        string Log
        {
            get;
        }
        void GenerateViewPM();
    }
}
