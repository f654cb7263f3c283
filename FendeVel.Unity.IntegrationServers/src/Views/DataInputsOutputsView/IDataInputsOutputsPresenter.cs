/*
 * Presenter contract holding an input and an output IDmsRtDataTable, an editability flag and the
 * read-only View it drives; it is disposable.
 */
using System;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Views.DataInputsOutputsView
{
	public interface IDataInputsOutputsPresenter : IDisposable
	{
		#region Properties
		object View { get; }
		IDmsRtDataTable InputData { get; set; }
		IDmsRtDataTable OutputData { get; set; }
		bool IsEditable { get; set; }
		#endregion
	}
}
