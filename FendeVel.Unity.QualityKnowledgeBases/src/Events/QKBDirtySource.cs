namespace FendeVel.Unity.QualityKnowledgeBases.Events {
	/// <summary>
	/// Describes the type of things that can dirty the QKB before they are saved.
	/// </summary>
	public enum QKBDirtySource {

		/// <summary>
		/// A change was made or a new item was added through the administration.
		/// </summary>
		Admin,

		/// <summary>
		/// A change was made within the details view.
		/// </summary>
		Editor
	}

}
