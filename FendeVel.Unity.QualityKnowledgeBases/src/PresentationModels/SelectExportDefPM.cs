/*
 * An export definition entry whose ExplicitlySelected flag is the inverse of Hidden, so passing
 * true sets Hidden false.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
	public class SelectExportDefPM : ExportDefPM
	{
		public bool ExplicitlySelected
		{
			get
			{
				return !this.Hidden;
			}
			private set
			{
				this.Hidden = !value;
			}
		}

		public SelectExportDefPM(DefinitionItemPM def, bool explicitlySelected)
		: base(def)
		{
			this.ExplicitlySelected = explicitlySelected;
		}

	}
}
