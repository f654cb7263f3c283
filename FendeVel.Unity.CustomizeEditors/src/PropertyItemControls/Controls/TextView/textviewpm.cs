/*
 * Presents a single text property for editing. It reads the return-key setting, maximum length and
 * default text from the wrapped item, and falls back to safe values when no item is set. An empty
 * or null value written by the view is replaced with the item's default text. When the item is
 * initialised, change notices are raised for the two derived settings.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TextView
{
	public class TextViewPM : SimpleValuePropertyItemViewPM<IPropertyTextItem, string>
	{
		public bool AcceptsReturn
		{
			get
			{
				return this.item != null && this.item.AcceptReturn;
			}
		}

		/// <summary>
		/// Overridden because of the possibility of
		/// a property having an empty string value.
		/// In this case, use the default text.
		/// </summary>
		public override string Value
		{
			get
			{
				return base.Value;
			}
			set
			{
				// The binding that wrote the empty string still shows it, so a Value notice is
				// queued on the UI dispatcher at Render priority to make the view read back the
				// stored default.
				if( string.IsNullOrEmpty( value ) )
				{
					base.Value = GetDefaultValue();
					uiDispatcher.BeginInvoke( DispatcherPriority.Render, new ThreadStart( () =>
						{
							this.FirePropertyChanged( "Value" );
						} ) );
				}
				else
				{
					base.Value = value;
				}
			}
		}

		public int MaxLength
		{
			get
			{
				if( this.item != null )
					return this.item.MaxLength;

				// With no item there is no length limit.
				return Int32.MaxValue;
			}
		}

		public TextViewPM( IUnityContainer container )
			: base( container )
		{
		}

		#region Utility Method(s)
		protected override void InitPropertyItem()
		{
			base.InitPropertyItem();

			this.FirePropertyChanged( "AcceptsReturn" );
			this.FirePropertyChanged( "MaxLength" );
		}

		protected override string GetDefaultValue()
		{
			if( this.item != null )
				return item.DefaultText;

			return null;
		}
		#endregion
	}
}
