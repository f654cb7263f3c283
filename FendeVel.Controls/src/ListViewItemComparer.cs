/*
 * Orders list view items by the text of one subitem column, ascending or descending, for use as
 * ListViewItemSorter.
 */
using System;
using System.Collections;
using System.Windows.Forms;

// Implements the manual sorting of items by columns.


namespace FendeVel.Controls
{
	class ListViewItemComparer : IComparer 
	{
		private int col;
		private bool asc;

		public ListViewItemComparer()
		{
			col = 0;
		}
		
		public ListViewItemComparer(int column,bool ascending)
		{
			col = column;
			asc = ascending;
		}

		public int Compare(object x, object y)
		{
			// A null value, a type other than exactly ListViewItem, or an item lacking the column
			// compares as equal.
			if(x == null || y == null || 
				!x.GetType().Equals(typeof(ListViewItem)) || 
				!y.GetType().Equals(typeof(ListViewItem)))
			{
				return 0;
			}
			#region asc/desc stuff
			ListViewItem lvix = (ListViewItem)x;
			ListViewItem lviy = (ListViewItem)y;

			if(lvix.SubItems.Count <= col || lviy.SubItems.Count <= col)
			{
				return 0;
			}

			// A null text sorts first in both directions. Otherwise descending simply swaps the
			// arguments to String.Compare.
			if(lvix.SubItems[col].Text == null)
			{
				return -1;
			}
			else if(lviy.SubItems[col].Text == null)
			{
				return 1;
			}

			if(asc)
			{
				// sort ascending
				return String.Compare(lvix.SubItems[col].Text,lviy.SubItems[col].Text);
			}
			else
			{
				// sort descending
				return String.Compare(lviy.SubItems[col].Text,lvix.SubItems[col].Text);
			}
			#endregion
		}
	}
}
