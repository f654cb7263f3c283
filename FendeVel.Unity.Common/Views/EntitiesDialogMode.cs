/*
 * Picks whether the folder dialog's Path names an object or folder.
 */
namespace FendeVel.Unity.Common.Views
{
    public enum EntitiesDialogMode
    {
        Open,
        SelectLocation
    }
}
