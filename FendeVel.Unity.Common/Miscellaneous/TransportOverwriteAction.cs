namespace FendeVel.Unity.Common.Miscellaneous
{
    /// <summary>What to do with an item that is already at the place it is transported to.</summary>
    public enum TransportOverwriteAction
    {
        None,
        Overwrite,
        Rename,
        KeepBoth,
        Skip,
        Cancel,
        NotSet = None
    }
}
