using FendeVel.Unity.Common.Views.PortletsContainerView;

namespace FendeVel.Unity.Common.Views
{
    /// <summary>The portlet that shows which repository objects use an entity.</summary>
    public interface IImpactAnalysisPortletPresenter : IPortletPresenter
    {
    }
}
