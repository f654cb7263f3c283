/*
 * Draws bands between two tree views to show where their contents differ. Setting DiffModel builds
 * one gray dashed path per diff on a canvas. Refresh, which also runs on each layout update this
 * control handles, recomputes every path's points from where the differing nodes currently sit in
 * the two trees. Each band joins a range's top and bottom on the left to those on the right, with
 * curved edges across the gap.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FendeVel.Unity.Common.Controls.Tree;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult.TestResultView;
using System;

namespace FendeVel.Unity.CustomizeEditors.Views.TreeComparisonView {
    using TreeView = System.Windows.Controls.TreeView;
    public partial class TreeComparisonView : UserControl, ITreeComparisonView {
        IList<TreeDiffShape> diffShapes;
        public TreeComparisonView() {
            InitializeComponent();
        }
        public object Model {
            set {
                DataContext = value;
            }
        }
        /// <summary>
        /// Shapes are positioned only once the control is loaded and a diff model has been set.
        /// </summary>
        public void Refresh() {
            if (IsLoaded && diffShapes != null) {
                foreach (var item in diffShapes) {
                    item.UpdateUI();
                }
            }
        }
        private void OnTreeViewLayoutUpdated(object sender, EventArgs e) {
            Refresh();
        }
        /// <summary>
        /// Each assignment discards the previous shapes, and a null value leaves the canvas empty;
        /// new shapes get their points on the next Refresh.
        /// </summary>
        public IList<TreeDiffInfo> DiffModel {
            set {
                DiffCanvas.Children.Clear();
                diffShapes = new List<TreeDiffShape>();
                if (value != null) {
                    foreach (TreeDiffInfo item in value) {
                        TreeDiffShape diffShape = new TreeDiffShape(this, item);
                        diffShapes.Add(diffShape);
                        DiffCanvas.Children.Add(diffShape.Shape);
                    }
                }
            }
        }

        /// <summary>
        /// One closed outline per diff. Its eight segments, added in drawing order, trace the top
        /// edge from left to right, go down the right side, and run the bottom edge back; UpdateUI
        /// only moves their points, so the geometry is built once.
        /// </summary>
        private class TreeDiffShape {
            public Path Shape { get; private set; }
            PathFigure edge;
            LineSegment leftEdgeSeg;
            LineSegment rightEdgeSeg;
            LineSegment topLeftEdgeSeg;
            BezierSegment topBezierEdgeSeg;
            LineSegment topRightEdgeSeg;
            LineSegment buttomLeftEdgeSeg;
            BezierSegment buttomBezierEdgeSeg;
            LineSegment buttomRightEdgeSeg;

            TreeComparisonView owner;
            TreeDiffInfo item;
            public TreeDiffShape(TreeComparisonView owner, TreeDiffInfo item) {
                this.owner = owner;
                this.item = item;
                Init();
            }
            private void Init() {
                edge = new PathFigure();
                topLeftEdgeSeg = new LineSegment();
                topBezierEdgeSeg = new BezierSegment();
                topRightEdgeSeg = new LineSegment();
                rightEdgeSeg = new LineSegment();
                buttomLeftEdgeSeg = new LineSegment();
                buttomBezierEdgeSeg = new BezierSegment();
                buttomRightEdgeSeg = new LineSegment();
                leftEdgeSeg = new LineSegment();
                edge.Segments.Add(topLeftEdgeSeg);
                edge.Segments.Add(topBezierEdgeSeg);
                edge.Segments.Add(topRightEdgeSeg);
                edge.Segments.Add(rightEdgeSeg);
                edge.Segments.Add(buttomRightEdgeSeg);
                edge.Segments.Add(buttomBezierEdgeSeg);
                edge.Segments.Add(buttomLeftEdgeSeg);
                edge.Segments.Add(leftEdgeSeg);
                Shape = new Path();
                Shape.Stroke = Brushes.Gray;
                Shape.StrokeDashArray = new DoubleCollection { 4, 1 };
                Shape.Fill = Brushes.Honeydew;
                Shape.StrokeThickness = 1;
                Shape.Data = new PathGeometry(new List<PathFigure> { edge });
            }
            public void UpdateUI() {
                // All four y values are clamped between 0 and the left tree's height, so a range
                // scrolled out of view is drawn along the edge.
                double topLeftBorderY = Math.Min(owner.lTree.ActualHeight, Math.Max(0, GetTreeNodeY(true, true)));
                double topRightBorderY = Math.Min(owner.lTree.ActualHeight, Math.Max(0, GetTreeNodeY(false, true)));
                double buttomLeftBorderY = Math.Min(owner.lTree.ActualHeight, Math.Max(0, GetTreeNodeY(true, false)));
                double buttomRightBorderY = Math.Min(owner.lTree.ActualHeight, Math.Max(0, GetTreeNodeY(false, false)));

                double wholeWidth = owner.DiffCanvas.ActualWidth;
                double lBorderX = owner.lTree.ActualWidth;
                double rBorderX = wholeWidth - owner.rTree.ActualWidth;
                // Width of the gap between the trees. The curve control points sit at a quarter
                // and three quarters of it and keep the end heights, giving an S-shaped edge; e.g.
                // with the left tree 200 wide and the right tree starting at 300, they are at x
                // 225 and 275.
                double middleLineX = rBorderX - lBorderX;
                // The x values 1 and width minus 1 keep the outline one pixel inside the canvas on
                // both sides.
                edge.StartPoint = new Point(1, topLeftBorderY);
                topLeftEdgeSeg.Point = new Point(lBorderX, topLeftBorderY);
                topBezierEdgeSeg.Point1 = new Point(lBorderX + middleLineX * 0.25, topLeftBorderY);
                topBezierEdgeSeg.Point2 = new Point(lBorderX + middleLineX * 0.75, topRightBorderY);
                topBezierEdgeSeg.Point3 = new Point(rBorderX, topRightBorderY);
                topRightEdgeSeg.Point = new Point(wholeWidth - 1, topRightBorderY);
                rightEdgeSeg.Point = new Point(wholeWidth - 1, buttomRightBorderY);
                buttomRightEdgeSeg.Point = new Point(rBorderX, buttomRightBorderY);
                buttomBezierEdgeSeg.Point1 = new Point(lBorderX + middleLineX * 0.75, buttomRightBorderY);
                buttomBezierEdgeSeg.Point2 = new Point(lBorderX + middleLineX * 0.25, buttomLeftBorderY);
                buttomBezierEdgeSeg.Point3 = new Point(lBorderX, buttomLeftBorderY);
                buttomLeftEdgeSeg.Point = new Point(1, buttomLeftBorderY);
                leftEdgeSeg.Point = new Point(1, topLeftBorderY);
            }
            /// <summary>
            /// Gives the y of a range's top, taken from the start path, or its bottom, taken from
            /// the end path, in the tree's coordinates. For a visible node this is the top or
            /// bottom of its row. When the node is hidden in a collapsed ancestor, the y falls 15%
            /// or 85% into the ancestor's row instead, e.g. 43 or 57 for a row at 40 that is 20
            /// high.
            /// </summary>
            private double GetTreeNodeY(bool isLeft, bool isTop) {
                NodesInfo nodesInfo = isLeft ? item.LeftNodesInfo : item.RightNodesInfo;
                TreeView tree = (isLeft ? owner.lTree : owner.rTree);
                TreeViewItemResult itemResult = FindTreeItem(tree, isTop ? nodesInfo.StartIndexPath : nodesInfo.EndIndexPath);
                Rect rect = GetNodeSize(tree, itemResult.Item);
                double result = 0;
                // ActualHeight of an expanded item includes its children, so the row height is
                // taken as the distance to its first child's top when that container exists.
                double itemHeight = itemResult.Item.ActualHeight;
                if (itemResult.Item.IsExpanded) {
                    TreeViewItem subItem = (TreeViewItem)itemResult.Item.ItemContainerGenerator.ContainerFromIndex(0);
                    if (subItem != null) {
                        Rect r = GetNodeSize(tree, subItem);
                        itemHeight = r.Top - rect.Top;
                    }
                }
                if (itemResult.IsParent) {
                    result = (isTop ? nodesInfo.StartFromAbove : nodesInfo.EndFromAbove) ? rect.Top + itemHeight * 0.15 : rect.Top + itemHeight * 0.85;
                } else {
                    result = (isTop ? nodesInfo.StartFromAbove : nodesInfo.EndFromAbove) ? rect.Top : rect.Top + itemHeight;
                }
                return result;
            }
            /// <summary>
            /// Only the Top of the result is read, giving where the node starts in the tree's
            /// coordinates.
            /// </summary>
            private static Rect GetNodeSize(TreeView tree, TreeViewItem node) {
                return node.TransformToVisual(tree).TransformBounds(new Rect(new Point(tree.Margin.Left, tree.Margin.Top), tree.RenderSize));
            }
            /// <summary>
            /// Follows the index path through item containers level by level and stops at the first
            /// collapsed item. IsParent is set when that stop came before the path's last index, so
            /// the returned item is a collapsed ancestor of the target.
            /// </summary>
            private TreeViewItemResult FindTreeItem(TreeView tree, IList<int> iList) {
                TreeViewItem treeViewItem = null;
                var itemsGenerator = tree.ItemContainerGenerator;
                int iListCount = iList.Count;
                int index = 0;
                for (; index < iListCount; index++) {
                    int i = iList[index];
                    treeViewItem = (TreeViewItem)itemsGenerator.ContainerFromIndex(i);
                    if (!treeViewItem.IsExpanded) {
                        break;
                    } else {
                        itemsGenerator = treeViewItem.ItemContainerGenerator;
                    }
                }
                return new TreeViewItemResult { Item = treeViewItem, IsParent = index < iListCount - 1 };
            }
            private class TreeViewItemResult {
                public TreeViewItem Item { get; set; }
                public bool IsParent { get; set; }
            }
        }
    }
    /// <summary>
    /// A range of nodes in one tree, from the node at StartIndexPath to the one at EndIndexPath,
    /// with each end on that node's top or bottom edge; equal paths with both flags false mark an
    /// empty range at a node's bottom.
    /// </summary>
    public class NodesInfo {
        public IList<int> StartIndexPath { get; private set; }
        /// <summary>
        /// ture: Top, false: Buttom
        /// </summary>
        public bool StartFromAbove { get; private set; }
        public IList<int> EndIndexPath { get; private set; }
        /// <summary>
        /// ture: Top, false: Buttom
        /// </summary>
        public bool EndFromAbove { get; private set; }

        public NodesInfo(IList<int> startIndexPath, bool startFromAbove, IList<int> endIndexPath, bool endFromAbove) {
            StartIndexPath = startIndexPath;
            StartFromAbove = startFromAbove;
            EndIndexPath = endIndexPath;
            EndFromAbove = endFromAbove;
        }
    }
    /// <summary>
    /// One difference: the matching ranges in the left and right tree.
    /// </summary>
    public class TreeDiffInfo {
        public NodesInfo LeftNodesInfo { get; private set; }
        public NodesInfo RightNodesInfo { get; private set; }
        public TreeDiffInfo(NodesInfo leftNodesInfo, NodesInfo rightNodesInfo) {
            LeftNodesInfo = leftNodesInfo;
            RightNodesInfo = rightNodesInfo;
        }
    }
}
