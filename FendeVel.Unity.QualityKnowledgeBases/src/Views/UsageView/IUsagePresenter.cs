/*
 * Presenter contract for the usage list of a QKB entity: it takes usages and an optional filter
 * and exposes open, export, print and refresh commands, a dirty flag, and events marking the start
 * and end of loading.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.UsageView {

	/// <summary>
	/// Predicate called for one usage at a time; the affected-definitions dialog passes it on
	/// through its own Filter setter.
	/// </summary>
	public delegate bool FilterDelegate(Usage usage);

	public interface IUsagePresenter : IViewPresenter, IDisposable {
		IEntity QKBEntity { get; set; }
		bool IsActionMenuVisible { set; }
		IList<Usage> Usages { set; }
		FilterDelegate Filter { set; }
		VisualCommand OpenDefinition { get; }
		VisualCommand ExportTable { get; }
		VisualCommand Print { get; }
		VisualCommand RefreshUsage { get; }
		void Refresh();
		bool IsDirty { get; set; }
		event EventHandler LoadingStart;
		event EventHandler LoadingCompleted;
	}

}
