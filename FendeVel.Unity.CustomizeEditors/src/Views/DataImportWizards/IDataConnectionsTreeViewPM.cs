/*
 * Disposable tree view model with a settable flag for including fields.
 */
using System;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards
{
    public interface IDataConnectionsTreeViewPM : IDisposable
    {
        bool IncludeFields { get; set; }
    }
}
