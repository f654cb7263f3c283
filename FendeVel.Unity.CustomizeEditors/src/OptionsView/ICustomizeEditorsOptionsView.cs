namespace FendeVel.Unity.CustomizeEditors.OptionsView
{
    /// <summary>The editor options panel: shows the options model it is given.</summary>
    public interface ICustomizeEditorsOptionsView
    {
        object Model { get; set; }

        bool IsDataValid { get; }
    }
}
