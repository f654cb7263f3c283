/*
 * Extends ITestResult with a read-only Result list of SchemeMultiWordTransform items.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using System.Collections.Generic;

    using FendeVel.Unity.Common.View;
    using FendeVel.Unity.CustomizeEditors.Objects;
    using FendeVel.Unity.CustomizeEditors.PresentationModels;

    public interface ISchemeMultiWordTransformTestResult : ITestResult
    {
        IList<SchemeMultiWordTransform> Result { get;}
    }
}
