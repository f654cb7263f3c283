namespace FendeVel.Unity.QualityKnowledgeBases.Objects {
	/// <summary>
	/// Represents qkb internal definition types.
	/// </summary>
	public enum QKBDefinitionTypes {

		/// <summary>
		/// AllDefinitions is not a real definition kind but a filter value meaning every type.
		/// </summary>
		AllDefinitions,
		Case,
		Gender,
		Extraction,
		Identification,
		Match,
		Parse,
		PatternAnalysis,
		Standardization,
        LanguageGuess,
        LocaleGuess,

        // Definition kinds the customize editors (FendeVel.Unity.CustomizeEditors) also name; added after the others so
        // the values above keep their numbers.
        DynamicCategorization,
        EmbeddedRules,
        GeneralCategorization,
        PatternRecognition,
        QKBCustom,
        QKBCustomMatch,
        QKBCustomReference,
        REGEX_NORMALIZATION,
        TRANSFORM
	}
}
