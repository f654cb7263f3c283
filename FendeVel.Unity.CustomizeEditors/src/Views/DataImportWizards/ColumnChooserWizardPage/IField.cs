/*
 * Change-notifying field description with a settable ID, name, data type and description.
 */
using System;
using System.ComponentModel;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage
{
    public interface IField : INotifyPropertyChanged
    {
        string ID { get; set; }
        string Name { get; set; }
        DataType Type { get; set; }
        string Description { get; set; }
    }
}
