/*
 * Disposable, change-notifying wizard page presenter. It takes source and target field lists
 * through two update methods and exposes the selected source fields and the target field indexes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Unity.CustomizeEditors.Views;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Models;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage
{
    public interface IColumnChooserWizardPagePresenter : FendeVel.Framework.Views.AbstractWizard.IWizardPagePresenter, IDisposable, INotifyPropertyChanged
    {
        IList<IField> SelectedSourceFields { get; }
        void UpdateSourceFields(IList<IField> fields);
        void UpdateTargetFields(IList<IField> fields);
        IList<int> TargetFieldIndexes { get; }
    }
}
