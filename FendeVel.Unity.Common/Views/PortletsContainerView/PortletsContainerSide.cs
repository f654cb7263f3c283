namespace FendeVel.Unity.Common.Views.PortletsContainerView
{
    /// <summary>
    /// The column of a portlets container a portlet goes to.
    /// </summary>
    public enum PortletsContainerSide
    {
        Left,
        Right,
        Secondary
    }
}
