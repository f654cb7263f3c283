using System;
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenConfigView
{
	/// <summary>
	/// Maps each token-to-flag pair onto a checkable row.
	/// </summary>
	public class TokenConfigViewPM : ListEditorViewPMBase<IPropertyTokenConfigItem, KeyValuePair<string, bool>, TokenConfigItemPM>
	{
		/// <summary>
		/// Default constructor of the class
		/// </summary>
		public TokenConfigViewPM( IUnityContainer container )
			: base( container )
		{
		}

		/// <summary>
		/// Create the ItemPM from Item
		/// </summary>
		protected override TokenConfigItemPM CreateItemPM( KeyValuePair<string, bool> itemModel )
		{
			return new TokenConfigItemPM( itemModel.Key, itemModel.Value );
		}

		/// <summary>
		/// Create item on writeback from Item PM
		/// </summary>
		protected override KeyValuePair<string, bool> CreateItem( TokenConfigItemPM pm )
		{
			// Writes back the token with the row's current stop-if-matched flag.
			return new KeyValuePair<string, bool>( pm.Token, pm.IsChecked );
		}

		/// <summary>
		/// Update the ItemPm from the Item if their tokens match
		/// </summary>
		protected override void UpdateItemPM( TokenConfigItemPM pm, KeyValuePair<string, bool> itemModel )
		{
			// Entries for another token are ignored, so a row never takes a different token's
			// flag.
			if( !String.Equals( pm.Token, itemModel.Key ) )
				return;

			pm.IsChecked = itemModel.Value;
		}
	}
}
