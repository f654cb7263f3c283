namespace FendeVel.Unity.Common.Views.AbstractDialog
{
    /// <summary>
    /// The studio's dialog: a framework dialog.
    /// </summary>
    public interface IAbstractDialogPresenter : FendeVel.Framework.Views.AbstractDialog.IAbstractDialogPresenter
    {
    }
}
