/*
 * Adds drag and drop to a tree view by hooking its mouse and drag events in the constructor and
 * unhooking them in Dispose. A left button press records the start point. A move with the button
 * held past the system drag distance finds the tree item under the mouse, asks the provider for
 * drag data, runs the drag, and then tells the provider it has completed. During drag over and
 * drop, the target is the item under the mouse or, when the pointer is off every item, the tree
 * itself; the provider is asked only if that target's data is a T.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.Common.Controls
{
    /// <summary>
    /// Drags items of a tree view and drops onto them through a provider: an item is dragged once the
    /// mouse has moved a little with the button down, the provider tells what a drop would do, and a
    /// drop onto an item (the item's data, or the tree's when dropped elsewhere) goes to the provider.
    /// </summary>
    public class TreeViewDragDropManager<T> : IDisposable
    {
        private readonly TreeView treeView;
        private readonly IDragDropProvider<T> provider;
        private Point startPoint;

        public TreeViewDragDropManager(TreeView treeView, IDragDropProvider<T> provider)
        {
            this.treeView = treeView;
            this.provider = provider;
            treeView.AllowDrop = true;
            treeView.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
            treeView.PreviewMouseMove += OnPreviewMouseMove;
            treeView.DragOver += OnDragOver;
            treeView.Drop += OnDrop;
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The position is taken relative to the root (null), the same reference the move
            // handler uses, so the two points can be compared.
            startPoint = e.GetPosition(null);
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed) return;
            Point position = e.GetPosition(null);
            // The drag starts once the move reaches the system threshold on either axis. For
            // example, with a 4-pixel threshold, a 3-pixel move in both directions does nothing,
            // while a 4-pixel horizontal move starts the drag.
            if (Math.Abs(position.X - startPoint.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(position.Y - startPoint.Y) < SystemParameters.MinimumVerticalDragDistance) return;
            var item = ItemAt(e.OriginalSource as DependencyObject);
            if (item == null || !(item.DataContext is T)) return;
            var data = provider.GetDragData((T)item.DataContext);
            if (data == null) return;
            // DoDragDrop blocks until the drop or cancel ends, so DragComplete runs after the
            // target has handled the data.
            DragDrop.DoDragDrop(treeView, data, DragDropEffects.All);
            provider.DragComplete(data);
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            T target;
            e.Effects = TryGetTarget(e, out target) ? provider.GetDropEffects(e.Data, target) : DragDropEffects.None;
            e.Handled = true;
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            T target;
            if (TryGetTarget(e, out target)) provider.Drop(e.Data, target);
            e.Handled = true;
        }

        private bool TryGetTarget(DragEventArgs e, out T target)
        {
            var item = ItemAt(e.OriginalSource as DependencyObject);
            object context = item != null ? item.DataContext : treeView.DataContext;
            if (context is T)
            {
                target = (T)context;
                return true;
            }
            target = default(T);
            return false;
        }

        private static TreeViewItem ItemAt(DependencyObject source)
        {
            if (source == null) return null;
            return source as TreeViewItem ?? source.FindVisualAncestor<TreeViewItem>();
        }

        public void Dispose()
        {
            // Dispose must be called to drop the tree's references to this manager's handlers.
            treeView.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
            treeView.PreviewMouseMove -= OnPreviewMouseMove;
            treeView.DragOver -= OnDragOver;
            treeView.Drop -= OnDrop;
        }
    }
}
