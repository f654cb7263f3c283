namespace FendeVel.Unity.Common.Views.DataSample
{
    public interface IDataSamplePresenter
    {
    }
}
