/*
 * A horizontal range segment placed on a Canvas, drawn from the DesignerItemTemplate resource with
 * a filled rectangle as content and thumbs for the left edge, right edge and moving. While a thumb
 * is dragged, the handlers change Canvas.Left and Width directly, snapping values to UnitStep and
 * keeping the segment between Minimum and Maximum; when a drag completes, the final left edge and
 * width are committed as a new Location. Setting Location from outside goes the other way,
 * repositioning and resizing the control through the dispatcher. Dragging marks the shape
 * selected, and IsSelected changes raise the bubbling IsSelectedChanged routed event.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.RangeGraphView
{
    /// <summary>
    /// RangeShape.xaml 的交互逻辑
    /// </summary>
    public partial class RangeShape : UserControl
    {
        private Rectangle rec;
        /// <summary>
        /// Write-only fill of the content rectangle; RangeShape_Loaded copies it to the thumbs, so
        /// a brush set after loading reaches only the rectangle.
        /// </summary>
        public Brush Color
        {
            set
            {
                rec.Fill = value;
            }
        }
        private static double DefaultMinValue = 0;
        /// <summary>
        /// Maximum defaults to double.MaxValue, so unless Maximum is set, dragging right is
        /// effectively unbounded.
        /// </summary>
        private static double DefaultMaxValue = double.MaxValue;

        #region Props
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected",
            typeof(bool), typeof(RangeShape), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsSelectedChanged)));

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set
            {
                SetValue(IsSelectedProperty, value);
            }
        }

        /// <summary>
        /// Raises IsSelectedChanged with the shape as source whenever the value changes, to true or
        /// to false, and lets it bubble to ancestors.
        /// </summary>
        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RangeShape shape = (RangeShape)d;
            shape.RaiseEvent(new RoutedEventArgs(IsSelectedChangedEvent, shape));
        }

        public static readonly RoutedEvent IsSelectedChangedEvent = EventManager.RegisterRoutedEvent(
            "IsSelectedChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RangeShape));
        public event RoutedEventHandler IsSelectedChanged
        {
            add { AddHandler(IsSelectedChangedEvent, value); }
            remove { RemoveHandler(IsSelectedChangedEvent, value); }
        }

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double), typeof(RangeShape), new FrameworkPropertyMetadata(DefaultMinValue));
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set
            {
                SetValue(MinimumProperty, value);
            }
        }

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double), typeof(RangeShape), new FrameworkPropertyMetadata(DefaultMaxValue));

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set
            {
                SetValue(MaximumProperty, value);
            }
        }

        public static readonly DependencyProperty UnitStepProperty = DependencyProperty.Register(
            "UnitStep", typeof(double), typeof(RangeShape), new FrameworkPropertyMetadata(1.0));

        public double UnitStep
        {
            get { return (double)GetValue(UnitStepProperty); }
            set
            {
                SetValue(UnitStepProperty, value);
            }
        }

        public static readonly DependencyProperty LocationProperty = DependencyProperty.Register(
            "Location", typeof(Location), typeof(RangeShape), new FrameworkPropertyMetadata(new Location(DefaultMinValue, DefaultMaxValue),
                OnLocationChanged));

        public Location Location
        {
            get { return (Location)GetValue(LocationProperty); }
            set
            {
                SetValue(LocationProperty, value);
            }
        }

        /// <summary>
        /// Applies an externally set range by placing the left edge at Start and making the width
        /// End - Start, clamped to 0 when End is before Start; e.g. Location(20, 50) gives Left 20
        /// and Width 30. Skipped while ignoreChanges is set.
        /// </summary>
        static void OnLocationChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            RangeShape control = (RangeShape)obj;

            if (control.ignoreChanges)
            {
                return;
            }

            Location loc = (Location)args.NewValue;

            // Delay setting Length because setting Left updates Length
            // Cannot do it during binding system dispatch.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                System.Windows.Threading.DispatcherPriority.Render,
                new System.Threading.ThreadStart(
                () =>
                {
                    Canvas.SetLeft(control, loc.Start);
                    control.Width = (loc.End - loc.Start < 0) ? 0 : loc.End - loc.Start;
                }));
        }

        #endregion
        public RangeShape()
        {
            InitializeComponent();
            Background = Brushes.Purple;
            Template = FindResource("DesignerItemTemplate") as ControlTemplate;
            rec = new Rectangle();
            rec.IsHitTestVisible = false;
            Content = rec;
            this.Loaded += RangeShape_Loaded;
        }

        /// <summary>
        /// Copies the rectangle fill to the template's leftThumb and rightThumb when they exist, so
        /// the handles match the segment colour.
        /// </summary>
        void RangeShape_Loaded(object sender, RoutedEventArgs e)
        {
            Thumb thumb = Template.FindName("leftThumb", this) as Thumb;
            if (thumb != null)
            {
                thumb.Background = rec.Fill;
            }
            thumb = Template.FindName("rightThumb", this) as Thumb;
            if (thumb != null)
            {
                thumb.Background = rec.Fill;
            }
        }

        #region Mouse event handlers for the thumbs

        /// <summary>
        /// Set only around the commit in leftThumb_DragCompleted, so that Location change does not
        /// queue another reposition of the control.
        /// </summary>
        bool ignoreChanges = false;

        private void leftThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            try
            {
                ignoreChanges = true;
                // The Location setter runs OnLocationChanged synchronously, so the flag is still
                // set when checked; finally clears it even if the setter throws.
                Location = new Location(Canvas.GetLeft(this), Canvas.GetLeft(this) + Normalize(ActualWidth));
            }
            finally
            {
                ignoreChanges = false;
            }
        }

        /// <summary>
        /// Commits using Width rather than ActualWidth and without ignoreChanges, so the new
        /// Location is also applied back through the dispatcher.
        /// </summary>
        private void rightThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            Location = new Location(Canvas.GetLeft(this), Canvas.GetLeft(this) + Normalize(Width));
        }

        // Resize width from left or right
        private void resizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            IsSelected = true;
            Thumb thumb = sender as Thumb;
            double offsetH;
            // Change the size by dragging the drag thumb  
            switch (thumb.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    // Dragging the left thumb, resize the design item 
                    // and keep the right side at the same place.
                    offsetH = e.HorizontalChange > 0 ?
                        Math.Min(e.HorizontalChange, Normalize(Math.Max(ActualWidth - UnitStep, 0))) : Math.Max(e.HorizontalChange, Minimum - Canvas.GetLeft(this));
                    // Growing to the left stops at Minimum, and shrinking leaves at least one
                    // UnitStep of width. E.g. with UnitStep 1, Left 10 and width 5, a change of +7
                    // is cut to 4 (Left 14, Width 1); with Minimum 0, a change of -15 is cut to
                    // -10 (Left 0, Width 15).
                    offsetH = Normalize(offsetH);
                    Canvas.SetLeft(this, Normalize(Canvas.GetLeft(this)) + offsetH);
                    Width = Normalize(ActualWidth) - offsetH;
                    break;
                case HorizontalAlignment.Right:
                    // Dragging the right thumb, move the right side 
                    // and keep the left side at the same place.
                    offsetH = e.HorizontalChange > 0 ? Math.Min(e.HorizontalChange, Maximum - Normalize(Canvas.GetLeft(this)) - Normalize(ActualWidth)) : Math.Max(e.HorizontalChange, -Normalize(Math.Max(ActualWidth - UnitStep, 0)));
                    // The right edge may not pass Maximum, and shrinking leaves at least one
                    // UnitStep of width, as with the left thumb.
                    offsetH = Normalize(offsetH);
                    Width = Normalize(ActualWidth) + offsetH;
                    break;
            }
            // Marks the drag handled so the delta is not processed further up the tree.
            e.Handled = true;
        }
        // commit location change
        private void moveThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Commits the current left edge with the snapped width.
            Location = new Location(Canvas.GetLeft(this), Canvas.GetLeft(this) + Normalize(ActualWidth));
        }
        // move
        private void moveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            IsSelected = true;
            Control designerItem = this;
            // Width is snapped to UnitStep before it is used in the Maximum check.
            designerItem.Width = Normalize(designerItem.Width);
            if (designerItem != null)
            {
                // The left edge is snapped and clamped between Minimum and Maximum minus the
                // width; Maximum is checked second, so it wins when the width does not fit. E.g.
                // Minimum 0, Maximum 100, width 30, Left 60 and change +20: 80 + 30 exceeds 100,
                // so Left becomes 70.
                double newLeft = Normalize(Canvas.GetLeft(designerItem)) + Normalize(e.HorizontalChange);
                if (newLeft < Minimum)
                {
                    newLeft = Minimum;
                }
                if (newLeft + designerItem.Width > Maximum)
                {
                    newLeft = Maximum - Normalize(designerItem.Width);
                }
                Canvas.SetLeft(designerItem, newLeft);
            }
        }

        #endregion
        /// <summary>
        /// Rounds to 4 decimals first so tiny floating-point errors do not tip the step rounding,
        /// then to the nearest multiple of UnitStep. Math.Round rounds halves to even: with
        /// UnitStep 0.5, 3.26 becomes 3.5, while 1.25 is 2.5 steps, rounded to 2, giving 1.0.
        /// </summary>
        private double Normalize(double width)
        {
            return Math.Round(Math.Round(width, 4) / UnitStep) * UnitStep;
        }
    }
    /// <summary>
    /// Represent a range.
    /// </summary>
    public class Location
    {
        public double Start { get; set; }
        public double End { get; set; }

        public Location(double start, double end)
        {
            Start = start;
            End = end;
        }
    }
}
