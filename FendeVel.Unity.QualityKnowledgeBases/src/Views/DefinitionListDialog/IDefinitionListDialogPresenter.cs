/*
 * Dialog presenter contract listing usages with top and bottom labels and custom OK and Cancel
 * texts, all write-only.
 */
using System.Collections.Generic;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.DefinitionListDialog {
	public interface IDefinitionListDialogPresenter : IAbstractDialogPresenter {

		IList<Usage> Items { set; }
		string Label { set; }
		string BottomLabel { set; }
		string OKText { set; }
		string CancelText { set; }
	}
}
