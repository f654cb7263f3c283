/*
 * Adapts a token-to-separator item for a grid editor. Each key/value pair, holding a token name
 * with its separator text and usage flag, becomes a TokenSeparatorGridItemPM, and each row is
 * turned back into a pair on writeback. SeparatorMaxLength is copied from the item whenever the
 * item is initialised.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Objects;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenSeparatorView
{
	public class TokenSeparatorViewPM : ListEditorViewPMBase<IPropertyTokenSeparatorItem, KeyValuePair<string, SeparatorInfoInfo>, TokenSeparatorGridItemPM>
	{
		/// <summary>
		/// Gets the separator max length
		/// </summary>
		public int SeparatorMaxLength { get; private set; }

		/// <summary>
		/// The constructor
		/// </summary>
		public TokenSeparatorViewPM( IUnityContainer container )
			: base( container )
		{
		}

		protected override TokenSeparatorGridItemPM CreateItemPM( KeyValuePair<string, SeparatorInfoInfo> itemModel )
		{
			// Each row receives the item's current maximum length when it is created.
			TokenSeparatorGridItemPM gridItemPM = new TokenSeparatorGridItemPM( this.item.SeparatorMaxLength )
			{
				Token = itemModel.Key,
				Separator = itemModel.Value.Separator,
				IsChecked = itemModel.Value.IsUsed
			};

			return gridItemPM;
		}

		protected override KeyValuePair<string, SeparatorInfoInfo> CreateItem( TokenSeparatorGridItemPM pm )
		{
			// A new SeparatorInfoInfo is built from the row's current separator and check state.
			return new KeyValuePair<string, SeparatorInfoInfo>(
				pm.Token,
				new SeparatorInfoInfo( pm.Separator, pm.IsChecked ) );
		}

		protected override void UpdateItemPM( TokenSeparatorGridItemPM pm, KeyValuePair<string, SeparatorInfoInfo> itemModel )
		{
			// Rows are matched by token using ordinal comparison, and a pair with a different key
			// leaves the row unchanged.
			if( !String.Equals( pm.Token, itemModel.Key ) )
				return;

			pm.IsChecked = itemModel.Value.IsUsed;
			pm.Separator = itemModel.Value.Separator;
		}

		#region PM
		/// <summary>
		/// Inits the Item Pm;
		/// this method is called when the Item or
		/// any of the other observed properties change.
		/// </summary>
		protected override void InitPropertyItem()
		{
			base.InitPropertyItem();
			// This is copied after the base initialisation, and the view reads it to cut off
			// separator input that is too long.
			this.SeparatorMaxLength = this.item.SeparatorMaxLength;
		}
		#endregion
	}
}
