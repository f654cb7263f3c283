namespace FendeVel.Unity.Common.Views
{
    public interface IEntitySummaryPortletPresenter
    {
    }
}
