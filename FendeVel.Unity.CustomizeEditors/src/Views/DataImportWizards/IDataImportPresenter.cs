/*
 * Import presenter that is given target fields, is shown through a bool-returning Show, and
 * exposes the imported DataTable and the target field indexes.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.CustomizeEditors.Models;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards
{
    public interface IDataImportPresenter
    {
        DataTable ImportedTable { get; }
        IList<IField> TargetFields { set; }
        IList<int> TargetFieldIndexes { get; }
        bool Show();
    }
}
