namespace FendeVel.Unity.Common.Views.MetadataOptions
{
    /// <summary>The metadata server options: signs in to the metadata server.</summary>
    public interface IMetadataOptionsPresenter
    {
        void Connect();
    }
}
