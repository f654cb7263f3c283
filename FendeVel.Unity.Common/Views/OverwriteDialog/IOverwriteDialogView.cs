namespace FendeVel.Unity.Common.Views.OverwriteDialog
{
    public interface IOverwriteDialogView
    {
        /// <summary>
        /// Set by the presenter to itself; the view binds to it.
        /// </summary>
        object Model { get; set; }
    }
}
