/*
 * Disposable importer with a settable row cap and imported field list; ImportData returns a
 * DataTable, while ImportSucceed and ErrorMsg expose the outcome.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards
{
    public interface IImporter : IDisposable
    {
        int MaxRowCount { get; set; }
        bool ImportSucceed { get; }
        string ErrorMsg { get; }
        IList<IField> ImportedFields { get; set; }
        DataTable ImportData();
    }

}
