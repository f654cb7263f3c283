using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    /// <summary>
    ///     A base class for test results with token process. 
    /// </summary>
    /// <typeparam name="T">Output type.</typeparam>
    public abstract class TokenProcessDataTableTestResultBase<T> : DataTableTestResultBase<T>
        , ITokenProcessTestResult
    {
        /// <summary>
        /// Initializes a new instance of the TokenProcessDataTableTestResultBase class.
        /// </summary>
        /// <param name="container">The IUnityContainer instance.</param>
        public TokenProcessDataTableTestResultBase(IUnityContainer container)
            : base(container)
        {
        }

        protected override void LoadResult()
        {
            base.LoadResult();

            // When token processing is stopped, a log message explains why and IsNeedProceessing
            // is false, so the results are not processed.
            bool isTokenProceessed = this.IsTokenProceessed();
            if (!isTokenProceessed)
            {
                this.Log = Properties.Resources.DefinitionEditorTestingResultStopFlagPreventedProcessing;
            }

            this.IsNeedProceessing = isTokenProceessed;
        }

        #region Abstracts

        /// <summary>
        ///     A function to check whether the token is processed by Blue fusion.
        /// </summary>
        /// <returns>true if the token is processed; otherwise return false.</returns>
        protected abstract bool IsTokenProceessed();

        #endregion

        public bool IsNeedProceessing { get; private set; }
    }
}
