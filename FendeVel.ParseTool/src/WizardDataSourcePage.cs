using System;

namespace FendeVel.ParseTool
{
    public partial class WizardDataSourcePage
    {
        /// <summary>Releases a data source, connection or cursor of the data access layer; null is skipped.</summary>
        private static void Close(IDisposable item)
        {
            if (item != null)
                item.Dispose();
        }
    }
}
