/*
 * Table presenter contract that hides ITablePresenter's Data and IsToolbarVisible with new
 * members. Data is retyped as IDmsRtDataTable, and an IsEditable flag is added.
 */
using System;
using System.ComponentModel;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.TableView;

namespace FendeVel.Unity.IntegrationServers.Views.DataInputsOutputsView
{
	public interface IDataPresenter : ITablePresenter, IDisposable, INotifyPropertyChanged
	{
		#region Properties
		new IDmsRtDataTable Data { get; set; }
		new bool IsToolbarVisible { get; set; }
		bool IsEditable { get; set; }
		#endregion
	}
}
