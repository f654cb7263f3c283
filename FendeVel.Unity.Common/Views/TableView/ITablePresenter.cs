namespace FendeVel.Unity.Common.Views.TableView
{
    public interface ITablePresenter
    {
        object Data { get; set; }
        ITableView View { get; }
        /// <summary>
        /// These flags govern the toolbar and its Clear all and Import from file buttons.
        /// </summary>
        bool IsToolbarVisible { get; set; }
        bool IsClearAllVisible { get; set; }
        bool IsImportFromFileVisible { get; set; }
        bool CanUserSortColumns { get; set; }
    }
}
