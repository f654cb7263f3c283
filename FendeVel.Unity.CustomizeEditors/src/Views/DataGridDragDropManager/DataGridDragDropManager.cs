/*
 * Adds drag and drop to a WPF DataGrid and passes item data to an IDragDropProvider. A left press
 * records the start point. A drag starts on a mouse move with the button held when the pointer has
 * gone at least 2 pixels on either axis, more than 100 ms have passed since the last attempt and
 * the row under the pointer is selected; the provider supplies the drag data. A drop passes the
 * dropped data and the enclosing grid's DataContext to the provider. Dispose detaches every
 * handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FendeVel.Unity.Common.Controls;
using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.CustomizeEditors.Views.DataGridDragDropManager
{
	public class DataGridDragDropManager<T>: IDisposable
	{
		private readonly DataGrid dataGrid;
		private readonly IDragDropProvider<T> dndProvider;
		private Point startPoint;
		private DateTime dtLastIn;

		public DataGridDragDropManager(DataGrid dataGrid, IDragDropProvider<T> dndProvider, bool allowDrag)
		{
			this.dataGrid = dataGrid;
			this.dndProvider = dndProvider;
			// The drop handler is always attached, so a grid built with allowDrag false still
			// accepts drops but never starts a drag.
			if (allowDrag)
			{
				this.dataGrid.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
				this.dataGrid.PreviewMouseMove += OnPreviewMouseMove;
				this.dataGrid.PreviewDragOver += OnPreviewDragOver;
			}
			this.dataGrid.PreviewDrop += OnPreviewDrop;
		}

		private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			startPoint = e.GetPosition(null);
		}

		private void OnPreviewMouseMove(object sender, MouseEventArgs e)
		{
			// Get the current mouse position
			if (e.LeftButton != MouseButtonState.Pressed)
			{
				return;
			}

			Point mousePos = e.GetPosition(null);

			// Test if user is dragging by at least a small amount
			if (IsDragDistanceWithinThreshold(mousePos))
			{
				return;
			}

			// A drag takes place
			// Due to the multi-selection of the content, prepare to drag only once
            // Drag and Drop Optimization 
			var now = DateTime.Now;
			// dtLastIn starts at DateTime.MinValue, so the first move always passes; after that,
			// moves within 100 ms of the last one that got this far are ignored.
			if ((now - dtLastIn).TotalMilliseconds <= 100)
			{
				return;
			}

			dtLastIn = now;

			var row = GetGridRow(e.OriginalSource as DependencyObject);
			if (row == null || !row.IsSelected)
			{
				return;
			}

			var dragData = dndProvider.GetDragData((T)row.DataContext);
			if (dragData == null)
			{
				return;
			}

			// DoDragDrop does not return until the drag operation ends.
			DragDrop.DoDragDrop(dataGrid, dragData, DragDropEffects.All);
		}

		private void OnPreviewDragOver(object sender, DragEventArgs e)
		{
			IDataObject data = e.Data;
			e.Handled = true;
		}

		private void OnPreviewDrop(object sender, DragEventArgs e)
		{
			IDataObject dragData = e.Data;

			var dataGrid = GetGrid(e.OriginalSource as DependencyObject);
			dndProvider.Drop(dragData, (T)dataGrid.DataContext);
		}

		private bool IsDragDistanceWithinThreshold(Point currentPoint)
		{
			double diffX = Math.Abs(startPoint.X - currentPoint.X);
			double diffY = Math.Abs(startPoint.Y - currentPoint.Y);

			// Example: a start at (10,10) and the pointer at (11,11) are within the threshold; at
			// (12,10) diffX is 2, so a drag may start.
			return diffX < 2 &&
				   diffY < 2;
		}

		private DataGridRow GetGridRow(DependencyObject source)
		{
			if (source == null)
			{
				return null;
			}

			return source is DataGridRow ? (DataGridRow) source : source.FindVisualAncestor<DataGridRow>();
		}

		private DataGrid GetGrid(DependencyObject source)
		{
			if (source == null)
			{
				return null;
			}

			return source is DataGrid ? (DataGrid) source : source.FindVisualAncestor<DataGrid>();
		}

		private void ResetDragOverState()
		{
		}

		public void Dispose()
		{
			dataGrid.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
			dataGrid.PreviewMouseMove -= OnPreviewMouseMove;
			dataGrid.PreviewDragOver -= OnPreviewDragOver;
			dataGrid.PreviewDrop -= OnPreviewDrop;
		}
	}
}
