using System;

namespace FendeVel.Unity.Common.PresentationModels.Tree
{
    /// <summary>
    /// Handles an error raised while the children of a node were loaded; returns true when it was handled.
    /// </summary>
    public delegate bool PopulateExceptionCallbackDelegate(Exception e, ITreeViewItemPM parentNode);
}
