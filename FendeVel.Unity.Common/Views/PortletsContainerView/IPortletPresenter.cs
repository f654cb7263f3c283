namespace FendeVel.Unity.Common.Views.PortletsContainerView
{
    /// <summary>
    /// A portlet: a small titled panel of an entity's summary, shown in one column of a portlets container.
    /// </summary>
    public interface IPortletPresenter
    {
        object Header { get; }

        object View { get; }

        PortletsContainerSide Side { get; }
    }
}
