namespace FendeVel.Unity.PFDDiagram.Shapes
{
    /// <summary>The named background colours of diagram nodes; PFD_NONAME is the plain node colour.</summary>
    public enum BackgroundNodeColor
    {
        PFD_NONAME,
        PFD_YELLOW,
        PFD_ORANGE,
        PFD_RED,
        PFD_PINK,
        PFD_PURPLE,
        PFD_BLUE,
        PFD_CYAN,
        PFD_GREEN,
        PFD_GRAY
    }
}
