namespace FendeVel.Unity.Common
{
    /// <summary>
    /// Base of the model entities; holds the prefix of their data contract names.
    /// </summary>
    public abstract class EntityBase
    {
        public const string DataContractModelPrefix = "Unity.";
    }
}
