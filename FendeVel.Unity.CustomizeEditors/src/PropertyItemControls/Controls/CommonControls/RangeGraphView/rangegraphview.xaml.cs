/*
 * Draws a horizontal bar chart of value ranges inside the named grid: a right-aligned text label
 * per child of the IRangesCollection on the left, a Canvas holding one RangeItemsBar per child
 * plus two axis lines, and a row of numeric tick labels underneath. Assigning ItemSource builds
 * the grid layout, labels, axes and bars, then computes Scale, the pixels per value unit. Scale
 * and StartPoint are dependency properties whose changes are forwarded to the bars. Tick labels
 * and Scale are rebuilt when the canvas resizes or the collection reports a new MaxDisplayValue,
 * and a bar becoming selected deselects the previous one and writes its index back to the
 * collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.RangeGraphModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.RangeGraphView
{
    /// <summary>
    /// RangeGraphView.xaml 的交互逻辑
    /// </summary>
    public partial class RangeGraphView : UserControl
    {
        /// <summary>
        /// Fixed pixel width of the empty column after the last tick label; the same width is
        /// subtracted from the canvas width when computing Scale, so the value axis ends that far
        /// before the right edge.
        /// </summary>
        private static int rightMargin = 10;
        /// <summary>
        /// Smallest value span the axis shows: CountTick treats the maximum as at least StartPoint
        /// + minSpan.
        /// </summary>
        private static int minSpan = 10;

        private Canvas graph;
        private Line yAxis;
        private Line xAxis;
        /// <summary>
        /// Value at the right end of the last tick column, set by InitXAxisLabel and used as the
        /// axis end in UpdateScale.
        /// </summary>
        private int realDisplayMaxValue;
        private IList<RangeItemsBar> bars;
        /// <summary>
        /// Bar currently selected; updated only by OnBarIsSelectedChanged.
        /// </summary>
        private RangeItemsBar selectedBar;
        /// <summary>
        /// Grid holding the tick labels; a new one is built each time InitXAxisLabel runs, after
        /// the old one has been removed from grid.
        /// </summary>
        private Grid tick;
        private IRangesCollection rangesCollection;

        //显示起始值属性
        public static readonly DependencyProperty StartPointProperty = DependencyProperty.Register("StartPoint", typeof(int), typeof(RangeGraphView),
            new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnStartPointChanged)));
        public int StartPoint
        {
            get { return (int)GetValue(StartPointProperty); }
            set { SetValue(StartPointProperty, value); }
        }

        /// <summary>
        /// Only forwards the new start value to the existing bars; tick labels pick it up the next
        /// time they are rebuilt.
        /// </summary>
        private static void OnStartPointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RangeGraphView shape = (RangeGraphView)d;
            foreach (RangeItemsBar bar in shape.bars)
            {
                bar.StartPoint = shape.StartPoint;
            }
        }
        //缩放因子
        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register("Scale", typeof(double), typeof(RangeGraphView),
            new FrameworkPropertyMetadata(1.0, new PropertyChangedCallback(OnScaleChanged)));
        public double Scale
        {
            get { return (double)GetValue(ScaleProperty); }
            set { SetValue(ScaleProperty, value); }
        }

        /// <summary>
        /// Pushes the pixels-per-unit factor to every bar, so each bar can position its ranges with
        /// the same scale the tick labels use.
        /// </summary>
        private static void OnScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RangeGraphView shape = (RangeGraphView)d;
            foreach (RangeItemsBar bar in shape.bars)
            {
                bar.Scale = shape.Scale;
            }
        }

        /// <summary>
        /// graph is created here rather than in markup and subscribed to SizeChanged once; it is
        /// added to the grid later, in InitRangeGraph.
        /// </summary>
        public RangeGraphView()
        {
            InitializeComponent();
            bars = new List<RangeItemsBar>();
            graph = new Canvas();
            graph.HorizontalAlignment = HorizontalAlignment.Stretch;
            graph.VerticalAlignment = VerticalAlignment.Stretch;
            graph.SizeChanged += new SizeChangedEventHandler(OnGraphSizeChanged);
        }

        public IRangesCollection ItemSource
        {
            get { return rangesCollection; }
            // Replacing the collection first unhooks the old one, empties the grid's children,
            // rows and columns and removes the axes, so the Init steps below start from an empty
            // layout. The order matters: rows must exist before labels and the canvas are placed
            // in them, and UpdateScale needs realDisplayMaxValue from InitXAxisLabel.
            set
            {
                if (rangesCollection != null)
                {
                    rangesCollection.PropertyChanged -= OnRangesCollectionPropertyChanged;
                    grid.Children.Clear();
                    grid.RowDefinitions.Clear();
                    grid.ColumnDefinitions.Clear();
                    graph.Children.Remove(yAxis);
                    graph.Children.Remove(xAxis);
                }
                rangesCollection = value;
                rangesCollection.PropertyChanged += OnRangesCollectionPropertyChanged;

                InitGridContianer();
                InitRangeLabel();
                InitRangeGraph();
                UpdateScale();
            }
        }

        void OnRangesCollectionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the maximum shown value affects the ticks; other property changes
            // are ignored here.
            if (e.PropertyName == "MaxDisplayValue")
            {
                grid.Children.Remove(tick);
                InitXAxisLabel();
                UpdateScale();
            }
        }

        /// <summary>
        /// Adds one Auto-height row per child, each inserted at the top so they occupy rows 0 to
        /// Count-1, then a 3 px spacer row and an Auto row for the tick labels at index Count+1.
        /// Columns are Auto for the labels, a 5 px gap, and a star column shared by the canvas and
        /// the tick grid.
        /// </summary>
        private void InitGridContianer()
        {
            //设置行信息
            RowDefinition rowDef = null;
            for (int i = 0; i < rangesCollection.Children.Count; i++)
            {
                rowDef = new RowDefinition();
                rowDef.Height = new GridLength(0, GridUnitType.Auto);
                grid.RowDefinitions.Insert(0, rowDef);
            }
            rowDef = new RowDefinition();
            rowDef.Height = new GridLength(3);
            grid.RowDefinitions.Add(rowDef);
            rowDef = new RowDefinition();
            rowDef.Height = new GridLength(0, GridUnitType.Auto);
            grid.RowDefinitions.Add(rowDef);
            //设置列信息
            ColumnDefinition colDef = new ColumnDefinition();
            colDef.Width = new GridLength(0, GridUnitType.Auto);
            grid.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(5);
            grid.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(1, GridUnitType.Star);
            grid.ColumnDefinitions.Add(colDef);
        }

        private void InitRangeLabel()
        {
            InitYAxisLabel();
            InitXAxisLabel();
        }

        /// <summary>
        /// Label i goes in row i, column 0, matching bar i, which UpdateChildrenSize places in the
        /// i-th slot of the canvas.
        /// </summary>
        private void InitYAxisLabel()
        {
            for (int i = 0; i < rangesCollection.Children.Count; i++)
            {
                TextBlock block = new TextBlock();
                block.Text = rangesCollection.Children[i].Label;
                block.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                block.SetValue(Grid.RowProperty, i);
                block.SetValue(Grid.ColumnProperty, 0);
                grid.Children.Add(block);
            }
        }

        private void InitXAxisLabel()
        {
            // Tick labels sit in the row below the spacer and in the same star column as the
            // canvas, so their columns line up with the bar area.
            tick = new Grid();
            tick.SetValue(Grid.RowProperty, rangesCollection.Children.Count + 1);
            tick.SetValue(Grid.ColumnProperty, 2);
            tick.HorizontalAlignment = HorizontalAlignment.Stretch;
            tick.MinWidth = 300;
            grid.Children.Add(tick);

            //更改计算方式，大于minSpan间隔是右端点，依次增加，间隔值从5开始，间隔大于15向上增加，直到计算的tickCount
            //最后一列特殊处理，既是前面的为最好
            int tickValue = 5;
            // Example: MaxDisplayValue 100 and StartPoint 0 make CountTick return 11 with
            // tickValue 10, so labels read 0, 10, ..., 100 and realDisplayMaxValue is 110.
            int tickCount = CountTick(out tickValue);
            //realDisplayMaxValue最后一列写死了marign = 10, 根据这一点修正为真实值
            realDisplayMaxValue = tickCount * tickValue + StartPoint;
            // Each label takes an equal star column and sits at its left edge, so label i marks
            // value tickValue*i + StartPoint at i/tickCount of the width left after rightMargin,
            // which is the same position Scale gives that value.
            for (int i = 0; i < tickCount; i++)
            {
                ColumnDefinition column = new ColumnDefinition();
                column.Width = new GridLength(1, GridUnitType.Star);
                tick.ColumnDefinitions.Add(column);

                TextBlock title = new TextBlock();
                title.Text = string.Format("{0}", tickValue * i + StartPoint);
                title.SetValue(Grid.ColumnProperty, i);
                // Odd-indexed labels are shifted 3 px down, staggering neighbouring numbers
                // vertically.
                if (i % 2 == 1)
                {
                    title.Margin = new Thickness(0, 3, 0, 0);
                }
                else
                {
                    title.Margin = new Thickness(0, 0, 0, 0);
                }
                tick.Children.Add(title);
            }
            ColumnDefinition colum = new ColumnDefinition();
            colum.Width = new GridLength(rightMargin);
            tick.ColumnDefinitions.Add(colum);
        }

        /// <summary>
        /// Tries step sizes 5, 10, 15, ... and, for the first step that splits the span into at
        /// most 15 whole steps, returns that count plus one. The span is MaxDisplayValue -
        /// StartPoint but not below minSpan, and integer division floors it. Example: max 97, start
        /// 0 gives 19 steps of 5 (too many), then 9 steps of 10, so it returns 10 with tickValue
        /// 10; max 3, start 0 uses span 10, 2 steps of 5, and returns 3.
        /// </summary>
        private int CountTick(out int tickValue)
        {
            tickValue = 5;
            int min = Math.Max(rangesCollection.MaxDisplayValue, StartPoint + minSpan);
            int tickCount = 0;
            int divideCount = 0;
            do
            {
                tickCount = (min - StartPoint) / tickValue;
                //最后列不计入
                if (tickCount <= 15)
                {
                    return tickCount + 1;
                }
                tickValue += 5;
                divideCount++;
            } while (true);
        }

        /// <summary>
        /// Returns how far the span reaches past tickCount whole steps, in step units; e.g. span
        /// 97, step 10 and tickCount 9 give 0.7.
        /// </summary>
        private double CountLastColumnWidthProportion(int tickValue, int tickCount)
        {
            return (Math.Max(rangesCollection.MaxDisplayValue, StartPoint + minSpan) - StartPoint) / (double)tickValue - tickCount;
        }

        /// <summary>
        /// The canvas spans all label rows in the star column, so it is laid out over the combined
        /// height of those rows.
        /// </summary>
        private void InitRangeGraph()
        {
            graph.SetValue(Grid.RowProperty, 0);
            graph.SetValue(Grid.RowSpanProperty, rangesCollection.Children.Count);
            graph.SetValue(Grid.ColumnProperty, 2);
            graph.HorizontalAlignment = HorizontalAlignment.Stretch;
            graph.MinWidth = 300;
            InitAxis();
            InitBars();
            grid.Children.Add(graph);
        }

        /// <summary>
        /// Both lines start at the canvas origin; their far ends depend on the canvas size and are
        /// set in UpdateChildrenSize. Z-index 1 draws them over the bars, which keep the default of
        /// 0.
        /// </summary>
        private void InitAxis()
        {
            yAxis = new Line();
            xAxis = new Line();
            graph.Children.Add(yAxis);
            graph.Children.Add(xAxis);
            yAxis.SnapsToDevicePixels = true;
            yAxis.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
            Panel.SetZIndex(yAxis, 1);
            xAxis.SnapsToDevicePixels = true;
            xAxis.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
            Panel.SetZIndex(xAxis, 1);
            yAxis.Stroke = Brushes.Black;
            yAxis.StrokeThickness = 1;
            yAxis.X1 = 0;
            yAxis.X2 = 0;
            yAxis.Y1 = 0;
            xAxis.Stroke = Brushes.Black;
            yAxis.StrokeThickness = 1;
            xAxis.X1 = 0;
        }

        /// <summary>
        /// Old bars are unhooked from the selection handler and removed from the canvas before the
        /// list is cleared, so discarded bars no longer change the selection.
        /// </summary>
        private void InitBars()
        {
            if (bars != null)
            {
                foreach (RangeItemsBar bar in bars)
                {
                    bar.IsSelectedChanged -= OnBarIsSelectedChanged;
                    graph.Children.Remove(bar);
                }
                bars.Clear();
            }

            // One bar per child, in the same order as the labels, each at Canvas.Left 0; height,
            // width and top are set in UpdateChildrenSize.
            foreach (IRanges rangeItems in rangesCollection.Children)
            {
                RangeItemsBar rangeItemsBar = new RangeItemsBar();
                rangeItemsBar.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                rangeItemsBar.HorizontalAlignment = HorizontalAlignment.Stretch;
                rangeItemsBar.IsSelectedChanged += OnBarIsSelectedChanged;
                rangeItemsBar.Model = rangeItems;
                rangeItemsBar.SetValue(Canvas.LeftProperty, 0.0);
                rangeItemsBar.SnapsToDevicePixels = true;
                rangeItemsBar.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
                bars.Add(rangeItemsBar);
                graph.Children.Add(rangeItemsBar);
            }
        }

        /// <summary>
        /// Reacts only to a bar other than the current one turning selected: the previous bar is
        /// deselected and the collection's SelectedIndex becomes the new bar's position in bars.
        /// Deselection events, including the one raised when the previous bar is cleared here,
        /// leave selectedBar unchanged.
        /// </summary>
        void OnBarIsSelectedChanged(object sender, RoutedEventArgs e)
        {
            RangeItemsBar bar = sender as RangeItemsBar;
            if (object.ReferenceEquals(selectedBar, bar) == false)
            {
                if (bar.IsSelected == true)
                {
                    if (selectedBar != null)
                    {
                        selectedBar.IsSelected = false;
                    }
                    selectedBar = bar;
                    rangesCollection.SelectedIndex = bars.IndexOf(selectedBar);
                }
            }
        }

        /// <summary>
        /// Pixels per value unit: canvas width minus rightMargin, divided by the span from
        /// StartPoint to realDisplayMaxValue. With a 450 px canvas and the 0 to 110 example, Scale
        /// is 440 / 110 = 4. When computed, that span is tickCount * tickValue, which the minSpan
        /// floor keeps at 15 or more. The guard checks the view's ActualWidth, not the canvas's.
        /// </summary>
        private void UpdateScale()
        {
            if (rangesCollection != null && ActualWidth > 0)
            {
                ////realDisplayMaxValue最后一列写死了marign = 10, 根据这一点修正为真实值
                Scale = (graph.ActualWidth - rightMargin) / (realDisplayMaxValue - StartPoint);
            }
        }

        /// <summary>
        /// Bars are resized first, then tick labels are rebuilt, and Scale is recomputed last
        /// because it reads realDisplayMaxValue set during the rebuild.
        /// </summary>
        private void OnGraphSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateChildrenSize();
            grid.Children.Remove(tick);
            InitXAxisLabel();
            UpdateScale();
        }

        /// <summary>
        /// Splits the canvas height minus 1 px into equal slots, one per child; each bar is 2 px
        /// shorter than its slot and starts 1 px into it, leaving a gap between bars. E.g. a 101 px
        /// canvas with two children gives 50 px slots and bars 48 px tall at tops 1 and 51. The
        /// axes are stretched along the left and bottom edges.
        /// </summary>
        private void UpdateChildrenSize()
        {
            if (!double.IsNaN(graph.ActualHeight) && !double.IsNaN(graph.ActualWidth) && rangesCollection != null)
            {
                yAxis.Y2 = graph.ActualHeight;
                xAxis.X2 = graph.ActualWidth;
                xAxis.Y1 = graph.ActualHeight;
                xAxis.Y2 = graph.ActualHeight;
                double height = (graph.ActualHeight - 1) / rangesCollection.Children.Count;
                double width = graph.ActualWidth;
                for (int i = 0; i < bars.Count; i++)
                {
                    RangeItemsBar bar = bars[i];
                    bar.Height = height - 2;
                    bar.Width = width;
                    bar.SetValue(Canvas.TopProperty, i * height + 1);
                }
            }
        }
    }
}
