using Unity;

namespace FendeVel.Unity.Common.Views.AbstractDialog
{
    /// <summary>
    /// The studio's dialog presenter: the framework dialog (content, OK, Cancel and Help buttons) as the studio's
    /// dialogs use it.
    /// </summary>
    public abstract class AbstractDialogPresenter : FendeVel.Framework.Views.AbstractDialog.AbstractDialogPresenter, IAbstractDialogPresenter
    {
        protected AbstractDialogPresenter()
        {
        }

        protected AbstractDialogPresenter(IUnityContainer container)
            : base(container)
        {
        }
    }
}
