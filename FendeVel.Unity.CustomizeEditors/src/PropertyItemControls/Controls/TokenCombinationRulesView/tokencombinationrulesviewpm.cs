/*
 * Exposes the Defined and Applied flags of a token-combination-rules item to a view. Setting
 * either flag goes through PushUndoAndApply with a PropertyChainUndoable that holds the new and
 * old values, and then raises a change notice. InitPropertyItem subscribes to the item's
 * PropertyChanged and forwards every property name as this model's own notice. PreSetItem and
 * Dispose unsubscribe from the current item, so a replaced item or a disposed model stops
 * forwarding.
 */
using System.ComponentModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Utils;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenCombinationRulesView
{
	public class TokenCombinationRulesViewPM : PropertyItemViewPMBase<IPropertyTokenCombinationRulesItem>
	{
		/// <summary>
		/// Gets or Sets the Defined of the IPropertyTokenCombinationRulesItem
		/// </summary>
		public bool Defined
		{
			get
			{
				return this.item.Defined;
			}
			set
			{
				// If the value is equal, nothing happens, so assigning the current value records
				// no undo step and raises no notice.
				if( value != this.item.Defined )
				{
					PushUndoAndApply( new PropertyChainUndoable( this.item, "Defined", value, this.item.Defined ) );
					FirePropertyChanged( "Defined" );
				}
			}
		}

		/// <summary>
		/// Gets or Sets the Applies of the IPropertyTokenCombinationRulesItem
		/// </summary>
		public bool Applied
		{
			get
			{
				return this.item.Applied;
			}
			set
			{
				if( value != this.item.Applied )
				{
					PushUndoAndApply( new PropertyChainUndoable( this.item, "Applied", value, this.item.Applied ) );
					FirePropertyChanged( "Applied" );
				}
			}
		}

		/// <summary>
		/// Create the instance of the TokenCombinationRulesViewPM
		/// </summary>
		public TokenCombinationRulesViewPM( IUnityContainer container )
			: base( container )
		{
		}

		protected override void PreSetItem()
		{
			base.PreSetItem();

			if( this.item != null )
			{
				// Removing a newly built delegate works because delegates compare equal on target
				// and method, so this detaches the handler added in InitPropertyItem.
				this.item.PropertyChanged -= new PropertyChangedEventHandler( OnItemPropertyChanged );
			}

		}

		protected override void InitPropertyItem()
		{
			// There is no null check here, so item must be set before this runs.
			this.item.PropertyChanged += new PropertyChangedEventHandler( OnItemPropertyChanged );
			this.FirePropertyChanged( "Defined" );
			this.FirePropertyChanged( "Applied" );
		}

		private void OnItemPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			// The name is passed through unchanged, so item properties such as Defined and Applied
			// refresh the matching properties here.
			this.FirePropertyChanged( e.PropertyName );
		}

		#region IDisposable Members
		public override void Dispose()
		{
			if( this.item != null )
			{
				this.item.PropertyChanged -= new PropertyChangedEventHandler( OnItemPropertyChanged );
			}

			base.Dispose();
		}
		#endregion
	}
}
