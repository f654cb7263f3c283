/*
 * Declares a two-value direction enum, a callback type that carries a WPF HwndSource, and
 * presenter and view contracts. The view takes child views and commands as untyped objects and
 * raises HwndSetted.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.SchemeStandardsView
{
    using FendeVel.Unity.CustomizeEditors.Objects;
    using FendeVel.Unity.CustomizeEditors.Resources;
    public enum UpdateDirection
    {
        LEFT2RIGHT,
        RIGHT2LEFT
    }
    /// <summary>
    /// Handlers receive the HwndSource itself, which gives access to the native window handle
    /// behind the WPF visual.
    /// </summary>
    public delegate void HwndSettedEventHandler(System.Windows.Interop.HwndSource hwnd);
    #region ISchemeStandardsPresenter
    public interface ISchemeStandardsPresenter : IQKBEntityPresenter
    {
        bool Save();
        bool CanClose();
    }
    #endregion ISchemeStandardsPresenter

    #region ISchemeStandardsView
    public interface ISchemeStandardsView
    {
        object ClusterDataView { set; }
        object EntriesView { set; }
        

        object Commands { set; }
        void HideCluster(bool isHide);
        event HwndSettedEventHandler HwndSetted;
    }

    #endregion ISchemeStandardsView
}
