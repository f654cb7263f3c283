/*
 * Options-panel presenter contract with three paired settings: auto refresh, operation timeout and
 * RT timeout. Each pair is an on/off flag plus an integer interval. It also holds the
 * IsUseGARRETRALicense flag, with change notification and disposal.
 */
using System;
using System.ComponentModel;

using FendeVel.Unity.Common.Views.Options;

namespace FendeVel.Unity.IntegrationServers.Views.DMSOptions
{
	public interface IDMSOptionsPresenter : IOptionsPanelPresenter, INotifyPropertyChanged, IDisposable
	{
		#region Properties
		bool IsAutoRefresh { get; set; }
		int IntervalAutoRefresh { get; set; }
		bool IsOperationTimeout { get; set; }
		int IntervalOperationTimeout { get; set; }
		bool IsRTTimeout { get; set; }
		int IntervalRTTimeout { get; set; }
		bool IsUseGARRETRALicense { get; set; }
		#endregion
	}
}
