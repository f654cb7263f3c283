/*
 * Lets the presenter set itself as the view's binding model.
 */
namespace FendeVel.Unity.Common.Views
{
    public interface IEntitiesDialogView
    {
        object Model { get; set; }
    }
}
