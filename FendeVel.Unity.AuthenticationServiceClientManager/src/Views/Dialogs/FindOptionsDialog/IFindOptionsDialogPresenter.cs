/*
 * Dialog presenter contract that extends the framework's abstract dialog presenter with a settable
 * find service.
 */
using FendeVel.Unity.AuthenticationServiceClientManager.Services;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.FindOptionsDialog
{
	public interface IFindOptionsDialogPresenter : Framework.Views.AbstractDialog.IAbstractDialogPresenter
	{
		IFindService FindService { get; set; }
	}
}
