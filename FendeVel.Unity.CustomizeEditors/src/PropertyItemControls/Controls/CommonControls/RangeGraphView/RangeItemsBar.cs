/*
 * A canvas that draws one RangeShape per child of an IRanges model and rebuilds every shape
 * whenever Model is assigned. Each shape's DataContext is its IRange item, and bindings through
 * the range converters place it using the bar's StartPoint, Scale and offset. The location binding
 * is two-way, so moving a shape writes rounded values back into its item. Selecting a shape or
 * clicking the bar sets IsSelected. Clearing IsSelected deselects every shape, and each change
 * raises the bubbling IsSelectedChanged event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.RangeGraphModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.RangeGraphView
{
    public class RangeItemsBar : Canvas
    {
        #region 属性及事件

        #region Model : IRanges

        private IRanges model;
        /// <summary>
        /// Each assignment discards and rebuilds all shapes, even when the same model is set again.
        /// </summary>
        public IRanges Model
        {
            get { return model; }
            set
            {
                this.model = value;
                this.RenderBar();
            }
        }

        #endregion

        #region StartPoint : int

        /// <summary>
        /// StartPoint is the logical value drawn at pixel 0, and it defaults to 0.
        /// </summary>
        public static readonly DependencyProperty StartPointProperty =
            DependencyProperty.Register("StartPoint", typeof(int), typeof(RangeItemsBar),
                new FrameworkPropertyMetadata(0));

        public int StartPoint
        {
            get { return (int)GetValue(StartPointProperty); }
            set { SetValue(StartPointProperty, value); }
        }

        #endregion

        #region IsSelected : bool BindableProperty + IsSelectedChanged RouteEvent

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(RangeItemsBar),
                new FrameworkPropertyMetadata(false, OnIsSelectedChanged));

        /// <summary>
        /// The event bubbles, so ancestors can listen for selection changes of any bar inside them.
        /// </summary>
        public static readonly RoutedEvent IsSelectedChangedEvent =
            EventManager.RegisterRoutedEvent("IsSelectedChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(RangeItemsBar));

        public event RoutedEventHandler IsSelectedChanged
        {
            add
            {
                AddHandler(IsSelectedChangedEvent, value);
            }
            remove
            {
                RemoveHandler(IsSelectedChangedEvent, value);
            }
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RangeItemsBar bar = (RangeItemsBar)d;

            // Only deselection cascades to the shapes, and selecting the bar leaves shape
            // selection unchanged.
            if (bar.IsSelected == false)
            {
                foreach (var item in bar.Children)
                {
                    if (item is RangeShape)
                    {
                        ((RangeShape)item).IsSelected = false;
                    }
                }
            }

            // This callback runs only when the value actually changes, so setting the same value
            // again raises no event.
            bar.RaiseEvent(new RoutedEventArgs(IsSelectedChangedEvent, bar));
        }

        #endregion

        #region Scale

        /// <summary>
        /// Scale is the number of pixels per logical unit, and it defaults to 1.0.
        /// </summary>
        public static readonly DependencyProperty ScaleProperty =
            DependencyProperty.Register("Scale", typeof(double), typeof(RangeItemsBar),
                new FrameworkPropertyMetadata(1.0));

        public double Scale
        {
            get { return (double)GetValue(ScaleProperty); }
            set { SetValue(ScaleProperty, value); }
        }

        #endregion

        /// <summary>
        /// The offset is the extra unit added to upper ends by the end and location converters. For
        /// example, with Scale 10, a range ending at 5 is drawn to pixel 60 rather than 50.
        /// </summary>
        internal int offset = 1;

        #endregion 属性及事件

        /// <summary>
        /// 构造函数
        /// </summary>
        public RangeItemsBar()
        {
            // A non-null background makes the empty canvas area hit-testable, so clicks on it
            // reach OnMouseDown.
            var fill = new SolidColorBrush(Colors.LightGray);
            fill.Opacity = 0.3;
            Background = fill;

            this.MouseLeftButtonDown += new MouseButtonEventHandler(OnMouseDown);
        }

        #region 顯示相關

        /// <summary>
        /// 渲染該区段
        /// </summary>
        private void RenderBar()
        {
            // Old shapes are removed before the current model's children are added, so shapes
            // never accumulate across models.
            this.Children.Clear();
            for (int i = 0; i < model.Children.Count; i++)
            {
                var item = model.Children[i];
                var shape = new RangeShape();
                // The path-only bindings below, such as Value, Minimum and Maximum, resolve
                // against this item.
                shape.DataContext = item;

                shape.Color = new SolidColorBrush(item.Color);
                shape.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                shape.IsSelectedChanged += new RoutedEventHandler(shape_IsSelectedChanged);
                shape.Opacity = 0.7;

                Binding binding = new Binding("Value");
                binding.Converter = new ValueToVisibilityConverter();
                binding.ConverterParameter = this;
                shape.SetBinding(RangeShape.VisibilityProperty, binding);

                // The nearest ancestor of the bar's type is this bar, so each shape's height
                // follows the bar's height.
                binding = new Binding("Height");
                binding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, this.GetType(), 1);
                shape.SetBinding(RangeShape.HeightProperty, binding);

                // The shape's maximum position uses the end converter, so it includes the offset
                // unit.
                MultiBinding binding2 = new MultiBinding();
                binding2.Converter = new EndLogicToActualConverter();
                binding2.ConverterParameter = this;
                binding2.Bindings.Add(new Binding("Scale") { Source = this });
                binding2.Bindings.Add(new Binding("Maximum"));
                shape.SetBinding(RangeShape.MaximumProperty, binding2);

                binding2 = new MultiBinding();
                binding2.Converter = new StartLogicToActualConverter();
                binding2.ConverterParameter = this;
                binding2.Bindings.Add(new Binding("Scale") { Source = this });
                binding2.Bindings.Add(new Binding("Minimum"));
                shape.SetBinding(RangeShape.MinimumProperty, binding2);

                // One logical unit in pixels is the bar's Scale.
                shape.SetBinding(RangeShape.UnitStepProperty, new Binding("Scale") { Source = this });

                binding2 = new MultiBinding();
                binding2.Converter = new ValueFromLogicToActualConverter();
                // The parameter carries both the bar and the item, because ConvertBack writes the
                // new ValuePair into the item.
                binding2.ConverterParameter = new object[] { this, item };
                binding2.Bindings.Add(new Binding("Scale") { Source = this });
                binding2.Bindings.Add(new Binding("Value"));
                // Two-way mode lets a shape's moved location flow back through the converter into
                // the item.
                binding2.Mode = BindingMode.TwoWay;
                shape.SetBinding(RangeShape.LocationProperty, binding2);
                
                // The initial left edge is computed once from LowerValue with the same formula as
                // the converter. It is not a binding.
                shape.SetValue(Canvas.LeftProperty, new LengthFromLogicToActualConverter().Convert(item.Value.LowerValue, Scale.GetType(), this, null));

                this.Children.Add(shape);
            }
        }


        /// <summary>
        /// Only a shape becoming selected propagates to the bar, and a shape being deselected
        /// leaves the bar selected.
        /// </summary>
        void shape_IsSelectedChanged(object sender, RoutedEventArgs e)
        {
            if (sender != null
                && (sender is RangeShape)
                && ((sender as RangeShape).IsSelected == true))
            {
                this.IsSelected = true;
            }
        }


        void shape_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender != null && (sender is RangeShape))
            {
                this.IsSelected = false;
            }
        }

        void shape_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender != null && (sender is RangeShape))
            {
                this.IsSelected = true;
            }
        }

        /// <summary>
        /// MouseLeftButtonDown bubbles, so clicks on child shapes also arrive here unless a shape
        /// marks the event handled.
        /// </summary>
        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.IsSelected = true;
        }

        #endregion

        #region PropertyChanged事件

        /// <summary>
        /// PropertyPrivide 值变更
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 通知UI值变更
        /// </summary>
        /// <param name="propertyName"></param>
        protected void FirePropertyChanged(string propertyName)
        {
            // When no handler is attached, nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
