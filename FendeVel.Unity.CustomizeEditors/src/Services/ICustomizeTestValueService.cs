/*
 * Change-notifying service that holds selection state, by index and by object, for unparsed and
 * parsed test tables, plus the test DataSet of the definition editor and a save call for it.
 */
using System.Data;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.Services
{
    public interface ICustomizeTestValueService:INotifyPropertyChanged
    {
        int SelectedIndexOfUnparsedTable { get; set; }
        int SelectedIndexOfParsedTable { get; set; }
        object SelectedObjectInUnparsedTable { get; set; }
        object SelectedObjectInParsedTable { get; set; }

        DataSet DefEditorTestDataSet { get; }
        bool SaveDefEditorTestDataSet(DataSet NewTestValues);
    }
}
