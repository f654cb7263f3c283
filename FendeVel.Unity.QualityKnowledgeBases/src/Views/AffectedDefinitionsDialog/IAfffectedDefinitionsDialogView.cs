/*
 * View contract that only accepts a model object; nothing can be read back.
 */
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.AffectedDefinitionsDialog {
	public interface IAfffectedDefinitionsDialogView : IVisualView {
		object Model { set; }
	}
}
