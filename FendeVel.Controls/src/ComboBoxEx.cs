/*
 * A combo box that shows the selected item's text as a tooltip once that text is at least as wide
 * as the control, and can be locked to its current item. Selection changes measure the text into
 * textlength, and SetTooltip compares that width with the current Width after each selection
 * change and resize.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

namespace FendeVel.Controls
{
	///<summary>
	/// Summary description for ComboBoxEx.
	///</summary>
	public class ComboBoxEx : ComboBox
	{
		ToolTip tooltip = new ToolTip();
		bool autoshowtooltip = true;
		/// <summary>
		/// Holds the last measured width of the selected text. It is zero when tooltips are off or
		/// nothing is selected, so SetTooltip removes the tooltip for any positive width.
		/// </summary>
		SizeF textlength = new SizeF(0,0);
		
		private bool isreadonly = false;
		public bool ReadOnly
		{
			get
			{
				return isreadonly;
			}
			set
			{
				if(value)
				{
					// The flag is set before the items are replaced, so the index change from
					// SelectedIndex = 0 is not passed on to handlers.
					isreadonly = true;
					this.BackColor = Color.FromKnownColor(KnownColor.Control);
					object temp = SelectedItem;
					if(temp != null)
					{
						Items.Clear();
						Items.Add(temp);
						this.SelectedIndex = 0;
					}
				}
			}
		}

		public bool AutoShowTooltip
		{
			get
			{
				return autoshowtooltip;
			}
			set
			{
				autoshowtooltip = value;
			}
		}
		
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if(this.autoshowtooltip && this.SelectedItem != null)
			{
				textlength = this.CreateGraphics().MeasureString(this.SelectedItem.ToString(),this.Font);
			}
			else
			{
				textlength = new SizeF(0,0);
			}
			SetTooltip();
			if(!isreadonly)
			{
				base.OnSelectedIndexChanged (e);
			}
		}

		protected override void OnSelectedItemChanged(EventArgs e)
		{
			if(!isreadonly)
			{
				base.OnSelectedItemChanged (e);
			}
		}
		
		protected override void OnResize(EventArgs e)
		{
			SetTooltip();
			base.OnResize (e);
		}
		private void SetTooltip()
		{
			if(this.autoshowtooltip 
				&& this.SelectedItem != null
				&& textlength.Width >= this.Width)
			{
				tooltip.SetToolTip(this,this.SelectedItem.ToString());				
			}
			else
			{
				tooltip.RemoveAll();
			}
		}
	}
}
