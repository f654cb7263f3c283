/*
 * Converts between category objects and row models that store a category's position in Categories.
 * CreateItemPM and UpdateItemPM look up the position, and CreateItem reads the object back at that
 * position.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Objects;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenMappingSLNTokenCategoriesView
{
	public class TokenMappingSLNTokenCategoriesViewPM : TokenMappingViewPM<IPropertyTokenMappingSLNTokenCategorysItem, SolutionMapping, AbbrevDescInfo, CategoryItemPM>
	{
		public TokenMappingSLNTokenCategoriesViewPM( IUnityContainer container )
			: base( container )
		{
		}

		protected override CategoryItemPM CreateItemPM( AbbrevDescInfo itemModel )
		{
			CategoryItemPM pm = new CategoryItemPM()
			{
				Category = this.Categories.IndexOf( itemModel )
			};

			return pm;
		}

		protected override AbbrevDescInfo CreateItem( CategoryItemPM pm )
		{
			return this.Categories[pm.Category];
		}

		protected override void UpdateItemPM( CategoryItemPM pm, AbbrevDescInfo itemModl )
		{
			pm.Category = this.Categories.IndexOf( itemModl );
		}
	}
}
