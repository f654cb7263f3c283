/*
 * Source-data wizard page presenter that exposes, read-only, the fields it outputs and the
 * importer used to read the data.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.Views;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Models;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards
{
    /// <summary>
    /// 定义"源数据"向导页的数据交换接口
    /// </summary>
    public interface ISourceChooserWizardPagePresenter : FendeVel.Framework.Views.AbstractWizard.IWizardPagePresenter, IDisposable
    {
        IList<IField> OutputFields { get; }

        IImporter DataImporter { get; }
    }
}
