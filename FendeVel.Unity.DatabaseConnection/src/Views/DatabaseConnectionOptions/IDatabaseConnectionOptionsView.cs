/*
 * Options panel view holding the default filter size, table type and prefix filters, and a flag
 * for expanding federated DSNs.
 */
using FendeVel.Unity.Common.Views.Options;

namespace FendeVel.Unity.DatabaseConnection.Views.DatabaseConnectionOptions
{
    public interface IDatabaseConnectionOptionsView : IOptionsPanelView
    {
        int DefaultFilterSize { get; set; }
        string TableTypeFilter { get; set; }
        string TablePrefixFilter { get; set; }
        bool ExpandFedDSNs { get; set; }
    }
}
