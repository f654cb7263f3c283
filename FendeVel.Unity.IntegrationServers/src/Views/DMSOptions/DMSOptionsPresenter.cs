/*
 * Options page for the management servers. The constructor copies the settings into fields that
 * the view edits. Save then compares each field with the stored value, writes only the ones that
 * differ, and persists them. It publishes the changed names as a single list, and only when that
 * list is not empty. The licence flag does not live in Settings; it goes through DFCurVer user
 * settings.
 */
using System;
using System.Collections.Generic;

using FendeVel.Unity.Common.Views.Options;
using FendeVel.Unity.DotNetCurVer;
using FendeVel.Unity.IntegrationServers.Events;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Services;
using Microsoft.Practices.Composite.Events;

namespace FendeVel.Unity.IntegrationServers.Views.DMSOptions
{
	/// <summary>
	/// Options page of the data management servers: auto refresh, operation and real-time timeouts
	/// (seconds) and the licence-environment flag. The values are read from the settings when the
	/// page is made; Save writes back the changed ones and publishes their names in
	/// OptionChangedEvent, which the timer and server services act on.
	/// </summary>
	public class DMSOptionsPresenter : AbstractOptionsPresenter, IDMSOptionsPresenter
	{
		/// <summary>
		/// Each name equals the matching Settings property. It serves both as the PropertyChanged
		/// name and as the item published in the changed list.
		/// </summary>
		public const string IS_AUTO_REFRESH = "IsAutoRefresh";
		public const string INTERVAL_AUTO_REFRESH = "IntervalAutoRefresh";
		public const string IS_OPERATION_TIMEOUT = "IsOperationTimeout";
		public const string INTERVAL_OPERATION_TIMEOUT = "IntervalOperationTimeout";
		public const string IS_RT_TIMEOUT = "IsRTTimeout";
		public const string INTERVAL_RT_TIMEOUT = "IntervalRTTimeout";
		public const string IS_USE_GARRETRA_LICENSE = "IsUseGARRETRALicense";

		/// <summary>
		/// The fields hold the values being edited. Settings stays untouched until Save.
		/// </summary>
		private IEventAggregator _aggregator;
		private bool _isAutoRefresh;
		private int _intervalAutoRefresh;
		private bool _isOperationTimeout;
		private int _intervalOperationTimeout;
		private bool _isRTTimeout;
		private int _intervalRTTimeout;
		private bool _isUseGARRETRALicense;

		public DMSOptionsPresenter(IEventAggregator aggregator, IDMSOptionsView view)
		{
			_aggregator = aggregator;
			base.View = view;
			base.Name = Resources.GlobalOptionsTitle;

			// A snapshot taken at construction, so later changes to the settings are not seen by
			// this page.
			Settings settings = Settings.Default;
			_isAutoRefresh = settings.IsAutoRefresh;
			_intervalAutoRefresh = settings.IntervalAutoRefresh;
			_isOperationTimeout = settings.IsOperationTimeout;
			_intervalOperationTimeout = settings.IntervalOperationTimeout;
			_isRTTimeout = settings.IsRTTimeout;
			_intervalRTTimeout = settings.IntervalRTTimeout;
			// Read from the DFCurVer user setting, not from Settings.
			_isUseGARRETRALicense = ReadUseGarretraLicense();

			// Set last, after every field is loaded, so the view binds to the loaded values.
			view.Model = this;
		}

		public bool IsAutoRefresh
		{
			get { return _isAutoRefresh; }
			// Each setter raises the notification even when the value is unchanged.
			set { _isAutoRefresh = value; FirePropertyChanged(IS_AUTO_REFRESH); }
		}

		public int IntervalAutoRefresh
		{
			get { return _intervalAutoRefresh; }
			set { _intervalAutoRefresh = value; FirePropertyChanged(INTERVAL_AUTO_REFRESH); }
		}

		public bool IsOperationTimeout
		{
			get { return _isOperationTimeout; }
			set { _isOperationTimeout = value; FirePropertyChanged(IS_OPERATION_TIMEOUT); }
		}

		public int IntervalOperationTimeout
		{
			get { return _intervalOperationTimeout; }
			set { _intervalOperationTimeout = value; FirePropertyChanged(INTERVAL_OPERATION_TIMEOUT); }
		}

		public bool IsRTTimeout
		{
			get { return _isRTTimeout; }
			set { _isRTTimeout = value; FirePropertyChanged(IS_RT_TIMEOUT); }
		}

		public int IntervalRTTimeout
		{
			get { return _intervalRTTimeout; }
			set { _intervalRTTimeout = value; FirePropertyChanged(INTERVAL_RT_TIMEOUT); }
		}

		public bool IsUseGARRETRALicense
		{
			get { return _isUseGARRETRALicense; }
			set { _isUseGARRETRALicense = value; FirePropertyChanged(IS_USE_GARRETRA_LICENSE); }
		}

		/// <summary>
		/// If only IntervalAutoRefresh moved from 30 to 45, just that setting is written, and the
		/// published list is ["IntervalAutoRefresh"].
		/// </summary>
		public override void Save()
		{
			Settings settings = Settings.Default;
			List<string> changed = new List<string>();

			if (settings.IsAutoRefresh != IsAutoRefresh) { settings.IsAutoRefresh = IsAutoRefresh; changed.Add(IS_AUTO_REFRESH); }
			if (settings.IntervalAutoRefresh != IntervalAutoRefresh) { settings.IntervalAutoRefresh = IntervalAutoRefresh; changed.Add(INTERVAL_AUTO_REFRESH); }
			if (settings.IsOperationTimeout != IsOperationTimeout) { settings.IsOperationTimeout = IsOperationTimeout; changed.Add(IS_OPERATION_TIMEOUT); }
			if (settings.IntervalOperationTimeout != IntervalOperationTimeout) { settings.IntervalOperationTimeout = IntervalOperationTimeout; changed.Add(INTERVAL_OPERATION_TIMEOUT); }
			if (settings.IsRTTimeout != IsRTTimeout) { settings.IsRTTimeout = IsRTTimeout; changed.Add(IS_RT_TIMEOUT); }
			if (settings.IntervalRTTimeout != IntervalRTTimeout) { settings.IntervalRTTimeout = IntervalRTTimeout; changed.Add(INTERVAL_RT_TIMEOUT); }
			// Compared with a fresh read of the stored setting, not with the value read at
			// construction.
			if (ReadUseGarretraLicense() != IsUseGARRETRALicense)
			{
				// Writes USE_GARRETRA_LICENSE when the flag is on, and "0" when it is off.
				DFCurVer.WriteUserSetting(DataMgmtServerService.UICFG_ENVIRONMENT, DataMgmtServerService.UICFG_ISSASLICENSE, IsUseGARRETRALicense ? DataMgmtServerService.USE_GARRETRA_LICENSE : "0");
				changed.Add(IS_USE_GARRETRA_LICENSE);
			}

			// Saves even when nothing changed.
			settings.Save();

			// With no changes, no event is published.
			if (changed.Count > 0)
			{
				_aggregator.GetEvent<OptionChangedEvent>().Publish(changed);
			}
		}

		private static bool ReadUseGarretraLicense()
		{
			// True only when the stored text equals USE_GARRETRA_LICENSE; any other value reads as
			// false.
			return DFCurVer.ReadUserSettings(DataMgmtServerService.UICFG_ENVIRONMENT, DataMgmtServerService.UICFG_ISSASLICENSE) == DataMgmtServerService.USE_GARRETRA_LICENSE;
		}

	}
}
