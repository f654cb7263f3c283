using System;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>
    /// Tells a view's listener whether the view has become the active one or stopped being it.
    /// </summary>
    public class ActivationChangedEventArgs : EventArgs
    {
        public ActivationChangedEventArgs(bool isActive)
        {
            IsActive = isActive;
        }

        public bool IsActive { get; private set; }
    }
}
