using System;

using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.Common.Views.ProgressLog
{
    /// <summary>Shows the log entries of a progress manager as they are added.</summary>
    public interface IProgressLogPresenter
    {
        object View { get; }
        ProgressManager ProgressManager { get; set; }
    }
}
