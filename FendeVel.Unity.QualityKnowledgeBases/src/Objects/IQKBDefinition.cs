namespace FendeVel.Unity.QualityKnowledgeBases.Objects {
	/// <summary>
	/// Represents <see cref="IQKBEntity"/>-entity for which have internal type.
	/// <seealso cref="QKBDefinitionTypes"/>
	/// </summary>
	public interface IQKBDefinition : IQKBEntity {
		/// <summary>
		/// Gets underlying model.
		/// </summary>
		object PPModel { get; }
		/// <summary>
		/// Gets internal definition type.
		/// <seealso cref="QKBDefinitionTypes"/>
		/// </summary>
		QKBDefinitionTypes DefType { get; }
		/// <summary>
		/// Gets a datatype of this <see cref="IQKBDefinition"/>
		/// </summary>
		IQKBDataType DataType { get; }

		/// <summary>
		/// Marks a definition kept only for compatibility; DeprecateReplacement names what should
		/// be used instead.
		/// </summary>
		bool IsDeprecate { get; }

		/// <summary>
		/// Only meaningful when IsDeprecate is true.
		/// </summary>
		string DeprecateReplacement { get; }

		/// <summary>
		/// Indicates id the <see cref="IQKBDefinition"/> was dupped.
		/// </summary>
		/// <remarks>
		/// <para>
		/// As currently fendevel.qkb doesn't support definition updates, 
		/// to update the definition one needs to create a copy with new values
		/// and delete the old one.
		/// </para>
		/// </remarks>
		bool IsNewDupped { get; set; }
	}
}
