/*
 * Search model with settable criteria and data control, and a Find call that takes a direction
 * flag.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.FindPane
{
    public interface IControlMatchModel
    {
        string Criteria { get; set; }
        void Find(bool IsNext);
        object DataControl { set; }
    }
}
