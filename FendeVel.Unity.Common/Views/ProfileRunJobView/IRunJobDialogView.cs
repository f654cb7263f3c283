namespace FendeVel.Unity.Common.Views.ProfileRunJobView
{
    public interface IRunJobDialogView
    {
        /// <summary>
        /// Set by the presenter to itself; the view binds to it.
        /// </summary>
        object Model { get; set; }
    }
}
