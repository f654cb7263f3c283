using System;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
    /// <summary>
    /// GARRETRA DSN dialog with a browse button.
    /// </summary>
    public interface IGarretraDsnView : IConnectionView
    {
        event EventHandler BrowseButtonSelected;
        /// <summary>
        /// Browse is enabled or disabled by the file-override setting.
        /// </summary>
        void SetBrowseButtonEnablement(bool isFileOverride);
    }
}
