/*
 * Importer that adds the fields available in the file and a settable count of header rows to skip.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.FileImportWizard
{
    public interface IFileImporter : IImporter, IDisposable
    {
        IList<IField> AvailableFields { get; }
        int SkipedHeaderRowCount { get; set; }
    }
}
