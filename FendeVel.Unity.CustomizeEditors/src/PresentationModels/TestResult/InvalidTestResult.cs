/*
 * Test result that carries only an error message, for a test that produced no normal result.
 * ResultViewKey is the IInvalidTestResult type name. Label, Log and IsChanged are never set here,
 * so they keep their defaults, and GenerateViewPM does nothing.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult
{
    public class InvalidTestResult : IInvalidTestResult
    {
        public InvalidTestResult(string errorMsg)
        {
            this.InvalidMsg = errorMsg;           
            this.ResultViewKey = typeof(IInvalidTestResult).ToString();
     
        }

        public string InvalidMsg { get; private set; }

        public FendeVel.Unity.CustomizeEditors.PresentationModels.INodeTestPM NodePM { get; set; }

        public object InputValue { get; set; }

        public object Model { get; set; }

        public bool IsChanged { get; private set; }

        public string Label { get; private set; }

        public string ResultViewKey { get; private set; }

        public string Log { get; private set; }

        /// <summary>
        /// Drops the Model reference; nothing else is released.
        /// </summary>
        public void Dispose()
        {
            Model = null;
        }
        public int Sensitivity { get; set; }

        /// <summary>
        /// In fact, invalid TR won't need view.
        /// </summary>
        public void GenerateViewPM()
        {
            // Do nothing
        }
    }
}
