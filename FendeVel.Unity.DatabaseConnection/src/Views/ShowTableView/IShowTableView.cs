/*
 * A visual view for showing a table, with a model object and a settable selected item.
 */
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    public interface IShowTableView : IVisualView
    {
        object Model { get; set; }
        object SelectedItem { get; set; }
    }
}
