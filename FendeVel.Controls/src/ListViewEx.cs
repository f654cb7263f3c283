/*
 * A list view that sorts by clicked column, can be made read-only, and copies the single selected
 * row to the clipboard on Ctrl+C. With AutoSorting on, header clicks reach OnColumnClick. It keeps
 * the sorted column and direction, installs a ListViewItemComparer and updates the header images
 * through Win32 header messages. The read-only flag keeps selection, double-click and key events
 * from handlers and reverts check changes.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace FendeVel.Controls
{
	/// <summary>
	/// Summary description for ListViewEx.
	/// </summary>
	public class ListViewEx : ListView
	{
		private bool isreadonly = false;
		public bool AutoSorting
		{
			set
			{
				if(value)
				{
					this.ColumnClick += new ColumnClickEventHandler(OnColumnClick);
					this.HeaderStyle = ColumnHeaderStyle.Clickable;
				}
				else
				{
					this.ColumnClick -= new ColumnClickEventHandler(OnColumnClick);
					this.HeaderStyle = ColumnHeaderStyle.Nonclickable;
				}
			}
		}

		public bool ReadOnly
		{
			set
			{
				if(value)
				{
					this.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
					isreadonly = value;
				}
				else
				{
					this.BackColor = Color.FromKnownColor(KnownColor.Window);
					isreadonly = value;
				}
			}
		}

		#region sort column stuff

		public const int HDI_FORMAT = 0x0004;
		public const int HDI_BITMAP = 0x0010;
		public const int HDI_IMAGE = 0x0020;

		public const int HDF_LEFT = 0x0000;
		public const int HDF_RIGHT = 0x0001;
		public const int HDF_STRING = 0x4000;
		public const int HDF_BITMAP = 0x2000;
		public const int HDF_IMAGE = 0x0800;
		public const int HDF_SORTUP = 0x0400;
		public const int HDF_SORTDOWN = 0x0200;

		/// <summary>
		/// List-view messages start at 0x1000 and header messages at 0x1200. LVM_GETHEADER returns
		/// the handle of the header control.
		/// </summary>
		public const int LVM_GETHEADER = 0x1000 + 31;
		public const int HDM_GETITEM = 0x1200+11;
		public const int HDM_SETITEM = 0x1200+12;
		public const int HDF_BITMAP_ON_RIGHT = 0x1000;

		/// <summary>
		/// Passed by reference with HDM_SETITEM. The mask tells the header which fields to read,
		/// here the format and the image.
		/// </summary>
		public struct HDITEM
		{
			public Int32 mask;
			public Int32 cxy;
			[MarshalAs(UnmanagedType.LPTStr)]
			public String pszText;
			public IntPtr hbm;
			public Int32 cchTextMax;
			public Int32 fmt;
			public Int32 lParam;
			public Int32 iImage;
			public Int32 iOrder;
		}

		[DllImport("user32.dll", EntryPoint="SendMessage")]
		static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, 
			IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint="SendMessage")]
		static extern IntPtr SendMessageITEM(IntPtr Handle, Int32 msg,
			IntPtr wParam, ref HDITEM lParam);

		private int sortedcolumn = -1;
		private bool sortedascending = true;

		#endregion

		public ListViewEx() : base()
		{
		}

		public void SetSorted(int column)
		{
			// Reuses the click path, so calling it twice with the same column flips the order to
			// descending.
			this.OnColumnClick(this,new ColumnClickEventArgs(column));
		}
		
		protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
		{
			if(!this.isreadonly)
			{
				base.OnItemSelectionChanged (e);
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if(!this.isreadonly)
			{
				base.OnSelectedIndexChanged (e);
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if(!this.isreadonly)
			{
				base.OnDoubleClick (e);
			}			
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The copy runs before the read-only check, so it also works on a read-only list.
			// Subitem texts are joined with tabs, the last tab is trimmed, and a newline ends the
			// row.
			if(this.SelectedItems.Count == 1 && e.Control && e.KeyCode == Keys.C)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach(ListViewItem.ListViewSubItem lvsi in this.SelectedItems[0].SubItems)
				{
					if(lvsi != null && lvsi.Text != null)
					{
						sb.Append(lvsi.Text);
						sb.Append("\t");
					}
				}
				sb.Length -= 1;
				sb.Append(Environment.NewLine);

                Clipboard.SetText(sb.ToString(), TextDataFormat.Text);
			}
			if(!this.isreadonly)
			{
				base.OnKeyDown (e);
			}
		}
		
		protected override void OnItemCheck(ItemCheckEventArgs ice)
		{
			// When read-only, the else branch writes the current state back into NewValue, which
			// cancels the change without raising ItemCheck.
			if(!this.isreadonly)
			{
				base.OnItemCheck (ice);
			}
			else
			{
				// no changing allowed
				ice.NewValue = ice.CurrentValue;
			}
		}
		
		#region sorting stuff

		protected void OnColumnClick( object sender, ColumnClickEventArgs e)
		{
			if(this.sortedcolumn > -1)
			{
				this.ClearHeaderSorting(this.sortedcolumn);
			}
			// A click on the column already sorted flips the direction, while a new column starts
			// ascending. Assigning ListViewItemSorter makes the list sort at once.
			if(e.Column == this.sortedcolumn)
			{
				sortedascending = !sortedascending;
			}
			else
			{
				sortedascending = true;
			}
			this.sortedcolumn = e.Column;
			this.ListViewItemSorter = new ListViewItemComparer(this.sortedcolumn,sortedascending);

			SetHeaderSorting(e.Column,sortedascending);
		}
		private void ClearHeaderSorting(int iColumn)
		{
            HDITEM hdItem = new HDITEM();
			hdItem.mask = HDI_FORMAT;
			// Keeping only HDF_STRING removes the image from the previously sorted column's
			// header.
			hdItem.fmt = HDF_STRING;
			
			IntPtr pHeader = SendMessage(this.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
			IntPtr separate = SendMessageITEM(pHeader, HDM_SETITEM, new IntPtr(iColumn), ref hdItem);
		}
		private void SetHeaderSorting(int iColumn, bool asc)
		{
			HDITEM hdItem = new HDITEM();
			hdItem.mask = HDI_IMAGE | HDI_FORMAT;
			hdItem.fmt =  HDF_STRING | HDF_IMAGE | HDF_BITMAP_ON_RIGHT | HDF_LEFT;
			if (asc)
			{ 
				// Image 0 marks ascending and image 1 descending, as indexes into the header's
				// image list. HDF_BITMAP_ON_RIGHT places the image after the text.
				hdItem.iImage = 0; 
			}
			else
			{ 
				hdItem.iImage = 1; 
			}
			IntPtr pHeader = SendMessage(this.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
			IntPtr separate = SendMessageITEM(pHeader, HDM_SETITEM, new IntPtr(iColumn), ref hdItem);
		}
		#endregion
	}
}
