using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Views.AbstractDialog;

namespace FendeVel.Unity.Common.Views.OverwriteDialog
{
    /// <summary>Asks what to do with an item that is already where it is transported to.</summary>
    public interface IOverwriteDialogPresenter : IAbstractDialogPresenter
    {
        string Item { get; set; }
        TransportOverwriteAction OverwriteAction { get; }
        bool ApplyToAll { get; }
    }
}
