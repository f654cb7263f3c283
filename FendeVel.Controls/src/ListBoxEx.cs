/*
 * A list box that removes or moves all selected items at once and can report the item the pointer
 * rests on. Removal and moves copy Items into a List, edit the copy, reload it through FillList
 * and then restore a selection. A 500 ms timer restarts on every mouse move, so its tick fires
 * only once the pointer pauses. The tick then passes the item under the cursor to
 * OnItemMouseHover.
 */
using System;

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FendeVel.Controls
{
	public delegate void ItemMouseHover(object obj);

	public class ListBoxEx  : System.Windows.Forms.ListBox
	{
		Timer hovertimer;
		
		public event ItemMouseHover OnItemMouseHover;

		public void RemoveSelectedItems()
		{
			if(this.SelectedIndices.Count == 0)
				return;
			// The item just above the first selected one is reselected after removal. With indices
			// 2 and 3 selected out of five items, index 1 stays selected; a first selection at 0
			// keeps index 0.
			int index_selected = this.SelectedIndices[0] - 1;
			if(index_selected == -1)
				index_selected = 0;

			object[] arr = new object[this.Items.Count];
			this.Items.CopyTo(arr,0);
			List<object> items = new List<object>(arr);
			ListBox.SelectedObjectCollection selobjs = this.SelectedItems;
			for(int i=0;i<selobjs.Count;i++)
			{
				// Remove drops the first element equal to each selected object.
				items.Remove(selobjs[i]);
			}
			
			FillList(items);
			
			this.ClearSelected();
			if(this.Items.Count > index_selected)
				this.SelectedIndex = index_selected;

		}

		public void FillList(List<object> objects)
		{
				this.BeginUpdate();
				this.Items.Clear();
				foreach(object obj in objects)
				{
					this.Items.Add(obj);
				}
				this.EndUpdate();
		}

		public bool CanMoveSelectedItems(bool up)
		{
			if(up && this.SelectedIndices[0] == 0)
				return false;
		
			if(!up && this.SelectedIndices[this.SelectedIndices.Count-1] == this.Items.Count - 1)
				return false;
				
			return true;
		}

		public void MoveSelectedItems(bool up)
		{
			ListBox.SelectedIndexCollection selinds = this.SelectedIndices;
			int[] setinds = new int[selinds.Count];
			
			object[] arr = new object[this.Items.Count];
			this.Items.CopyTo(arr,0);
			List<object> items = new List<object>(arr);
			
			if(up)
			{
				// Moving upward in ascending order lets each item step into the slot just vacated.
				// With 1 and 2 selected, item 1 goes to 0 and then item 2 goes to 1. Downward
				// moves run from the last selection backwards for the same reason.
				for(int i=0;i<selinds.Count;i++)
				{
					int index = selinds[i];
					if(index > 0 && index < this.Items.Count)
					{
						object item = items[index];
						items.RemoveAt(index);
						items.Insert(index-1,item);
					}

					// The new index is recorded whether or not the item moved, so the reselection
					// relies on the limits that CanMoveSelectedItems checks.
					setinds[i] = index - 1;
				}
			}
			else
			{
				for(int i=selinds.Count-1;i>=0;i--)
				{
					int index = selinds[i];
					if(index >= 0 && index < this.Items.Count-1)
					{
						object item = items[index];
						items.RemoveAt(index);
						items.Insert(index+1,item);
					}
					
					setinds[i] = index + 1;
				}
			}

			FillList(items);
			this.ClearSelected();
			foreach(int i in setinds)
			{
				SetSelected(i,true);
			}
		}

		public void EnableItemTooltips(bool enable)
		{
			if(enable)
			{
				hovertimer=new Timer();
				hovertimer.Interval=500;
				hovertimer.Tick+=new EventHandler(OnTickHoverTimer);
			}
			else
			{
				if(hovertimer != null)
				{
					hovertimer.Tick-=new EventHandler(OnTickHoverTimer);
					hovertimer.Dispose();
					hovertimer = null;
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(this.hovertimer != null)
			{
				hovertimer.Stop();
				hovertimer.Start();
			}
			
			base.OnMouseMove (e);
		}
		
		
		protected override void Dispose(bool disposing)
		{
			this.EnableItemTooltips(false);
			
			base.Dispose (disposing);
		}
		
		private void OnTickHoverTimer(object sender,EventArgs e)
		{
			if(this.Disposing)
				return;

			if(hovertimer == null)
				return;
			
			if(this.OnItemMouseHover == null)
			{
				return;
			}
			
			// Stopping the timer gives one callback per pause; the next mouse move starts it
			// again.
			hovertimer.Stop();
			int ind = this.IndexFromPoint(this.PointToClient(Cursor.Position));
			if(-1 == ind)
				return;
			
			object obj = this.Items[ind];
			if(obj == null)
				return;

			this.OnItemMouseHover(obj);
		}

		public bool ReadOnly
		{
			set
			{
				if(value)
				{
					this.SelectionMode = SelectionMode.None;
					this.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
				}
			}
		}
	}
}
