/*
 * A connection picker view that takes a model, exposes the selected item, and raises selection and
 * default-action events.
 */
using FendeVel.Unity.Common;

namespace FendeVel.Unity.DatabaseConnection.Views.SelectDatabaseConnection
{
    public interface ISelectDatabaseConnectionView
    {
        object Model { get; set; }
        object SelectedItem { get; }

        event SelectionEventHandler SelectionChanged;
        event DefaultActionEventHandler DefaultAction;
    }
}
