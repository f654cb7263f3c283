/*
 * Disposable details presenter contract that is handed its QKB entity through a write-only
 * property.
 */
using System;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.View;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBPortletsView {

	public interface IQKBPortletsPresenter : IDetailsViewPresenter, IDisposable {

		IEntity QKBEntity { set; }
	}
}
