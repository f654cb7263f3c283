/*
 * Tracks one dragged node and a list of selected node views. A left press that lands inside a
 * DiagramNodeView selects that node alone, records the pointer and node offsets, and captures the
 * mouse. Each move while the button is held shifts the node by the pointer's travel, clamped to
 * the canvas unless AllowDragOutOfView is set, and copies the position into the node's model
 * through RefreshNode. Releasing the button ends the capture. SelectedItems can also set the
 * selection wholesale, but unlike SelectOneNode it raises no SelectionChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.DatabaseConnection.Shapes
{
    /// <summary>
    /// The diagram's canvas: a click selects a table node, dragging moves it, and the node's model takes
    /// the new position so its links follow.
    /// </summary>
    public class DragCanvas : Canvas
    {
        /// <summary>
        /// The node being dragged, or null when no drag is in progress. It is set on left press and
        /// cleared on release.
        /// </summary>
        private DiagramNodeView dragged;
        /// <summary>
        /// Pointer position and node offsets at press time. Every move computes the new offset from
        /// these rather than from the previous move.
        /// </summary>
        private Point dragStart;
        private double startLeft, startTop;
        private readonly List<object> selected = new List<object>();

        /// <summary>Whether a node may be dragged beyond the canvas edges.</summary>
        public bool AllowDragOutOfView { get; set; }

        public event SelectionEventHandler SelectionChanged;

        /// <summary>Copies the node's place on the canvas into its model.</summary>
        public void RefreshNode(DiagramNodeView node)
        {
            // Nodes whose DataContext is not a NodePM have no model position to update.
            var model = node.DataContext as NodePM;
            if (model == null)
                return;
            double left = GetLeft(node), top = GetTop(node);
            // GetLeft returns NaN for a node that was never placed, so the model gets 0 instead.
            model.PositionX = double.IsNaN(left) ? 0 : left;
            model.PositionY = double.IsNaN(top) ? 0 : top;
        }

        /// <summary>
        /// The selected node views. Setting it selects the nodes that are in the list, by view or by their
        /// model's table.
        /// </summary>
        public IList SelectedItems
        {
            // Returns a copy, so callers cannot change the internal list.
            get { return new List<object>(selected); }
            set
            {
                selected.Clear();
                foreach (UIElement child in Children)
                {
                    var view = child as DiagramNodeView;
                    if (view == null)
                        continue;
                    var model = view.DataContext as INodePM;
                    // A view counts as selected when the list holds either the view itself or its
                    // model's Table, and a null list deselects all. Example: passing a list
                    // holding tableA selects every view whose INodePM.Table is tableA.
                    bool isSelected = value != null && (value.Contains(view) || (model != null && value.Contains(model.Table)));
                    view.SetSelectStatus(isSelected);
                    if (isSelected)
                        selected.Add(view);
                }
            }
        }

        /// <summary>Marks one node selected and every other node not, and tells the listeners.</summary>
        public void SelectOneNode(DiagramNodeView node)
        {
            selected.Clear();
            if (node != null)
                selected.Add(node);
            foreach (UIElement child in Children)
            {
                var view = child as DiagramNodeView;
                if (view != null)
                    view.SetSelectStatus(view == node);
            }
            var handler = SelectionChanged;
            if (handler != null)
                handler(this, new SelectionEventArgs(node == null ? null : node.DataContext));
        }

        private DiagramNodeView NodeAt(DependencyObject source)
        {
            while (source != null && source != this)
            {
                var node = source as DiagramNodeView;
                if (node != null)
                    return node;
                source = VisualTreeHelper.GetParent(source);
            }
            return null;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            // The press may land on a child element of a node, so NodeAt walks up the visual tree
            // from the original source until it reaches this canvas.
            dragged = NodeAt(e.OriginalSource as DependencyObject);
            if (dragged == null)
                return;
            SelectOneNode(dragged);
            dragStart = e.GetPosition(this);
            startLeft = double.IsNaN(GetLeft(dragged)) ? 0 : GetLeft(dragged);
            startTop = double.IsNaN(GetTop(dragged)) ? 0 : GetTop(dragged);
            // Capturing keeps move and release events coming to the canvas even when the pointer
            // leaves it.
            CaptureMouse();
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            // Moves with no node pressed, or with the left button up, do nothing.
            if (dragged == null || e.LeftButton != MouseButtonState.Pressed)
                return;
            Point now = e.GetPosition(this);
            double left = startLeft + now.X - dragStart.X;
            double top = startTop + now.Y - dragStart.Y;
            if (!AllowDragOutOfView)
            {
                // Keeps the node fully inside the canvas. Example: with a canvas 500 wide and a
                // node 120 wide, a computed left of 450 becomes 380. If the node is wider than the
                // canvas, Max wins and left is 0.
                left = Math.Max(0, Math.Min(left, ActualWidth - dragged.ActualWidth));
                top = Math.Max(0, Math.Min(top, ActualHeight - dragged.ActualHeight));
            }
            SetLeft(dragged, left);
            SetTop(dragged, top);
            RefreshNode(dragged);
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            // Capture is released only when a node press took it.
            if (dragged != null)
                ReleaseMouseCapture();
            dragged = null;
        }
    }
}
