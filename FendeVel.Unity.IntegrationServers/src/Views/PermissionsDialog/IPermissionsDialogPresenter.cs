/*
 * Contract for a permissions dialog presenter that holds a settable list of IDMSEntity items. It
 * inherits two IAbstractDialogPresenter interfaces from different imported namespaces, so both are
 * named in full to avoid an ambiguous reference.
 */
#region Using Directives

using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using System.Windows.Controls;
using FendeVel.Framework.Views.AbstractDialog;

using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.Common.Views.Message;
using FendeVel.Framework.Miscellaneous;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.PermissionsDialog
{
	public interface IPermissionsDialogPresenter : FendeVel.Unity.Common.Views.AbstractDialog.IAbstractDialogPresenter, FendeVel.Framework.Views.AbstractDialog.IAbstractDialogPresenter
	{
		IList<IDMSEntity> Entities
		{
			get;
			set;
		}
	}
}
