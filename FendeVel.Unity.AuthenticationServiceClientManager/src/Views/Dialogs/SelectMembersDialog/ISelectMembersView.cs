/*
 * Member-selection view contract that is searchable through IFindInView and exposes selection
 * through ISelectionProvider. It also has a settable selection mode and raises DefaultAction and
 * Loaded events.
 */
using FendeVel.Unity.AuthenticationServiceClientManager.Services;
using FendeVel.Unity.Common;
using System;
using System.Windows.Controls;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.SelectMembersDialog
{
	public interface ISelectMembersView : IFindInView, ISelectionProvider
	{
		object Model { get; set; }

		SelectionMode SelectionMode { get; set; }

		event DefaultActionEventHandler DefaultAction;

		event EventHandler Loaded;
	}
}
