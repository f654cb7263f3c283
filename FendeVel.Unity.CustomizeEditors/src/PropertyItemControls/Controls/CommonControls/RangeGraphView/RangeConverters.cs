/*
 * Converters map logical range values to pixel positions on a RangeItemsBar and back. The forward
 * mapping is pixel = (value - StartPoint) * Scale, and the reverse is value = pixel / Scale +
 * StartPoint. Upper ends add the bar's offset, so a range reaches the far edge of its last unit.
 * ValueFromLogicToActualConverter turns an IRange's ValuePair into a Location and writes dragged
 * positions back into the item as whole units. ValueToVisibilityConverter shows a range only when
 * it lies inside the model's bounds.
 */
using System;
using System.Windows.Data;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.RangeGraphModel;
using System.Windows;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.RangeGraphView
{
    public class LengthFromLogicToActualConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Without a bar as the parameter, the value passes through unchanged.
            if (parameter is RangeItemsBar)
            {
                RangeItemsBar range = (RangeItemsBar)parameter;
                // For example, StartPoint 10, Scale 4 and value 13 give (13 - 10) * 4 = 12 pixels.
                // The value is parsed through ToString, so any numeric type is accepted.
                return (double.Parse(value.ToString()) - range.StartPoint) * range.Scale;
            }
            else
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter is RangeItemsBar)
            {
                RangeItemsBar range = (RangeItemsBar)parameter;
                // This inverts the mapping, so 12 pixels becomes 12 / 4 + 10 = 13.
                return double.Parse(value.ToString()) / range.Scale + range.StartPoint;
            }
            else
            {
                return value;
            }
        }

        #endregion
    }

    public class ValueFromLogicToActualConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // values[0] is the bar's Scale and values[1] is the item's Value. The parameter
            // carries the bar and the item.
            if (parameter is object[] && values[1] is ValuePair)
            {
                object[] args = parameter as object[];
                double scale = (double)values[0];
                ValuePair v = (ValuePair)values[1];
                RangeItemsBar range = (RangeItemsBar)args[0];
                // For example, with LowerValue 2, UpperValue 5, StartPoint 0, Scale 10 and offset
                // 1, left is 20 and the second value is (5 - 0 + 1) * 10 = 60.
                double left = (v.LowerValue - range.StartPoint) * range.Scale;
                double width = (v.UpperValue - range.StartPoint + range.offset) * range.Scale;

                // The second argument is an end coordinate measured from StartPoint, not from
                // left, which is why ConvertBack reads it as loc.End.
                return new Location(left, width);
            }
            // Null is returned when the parameter is not an array or the value is not a ValuePair.
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter is object[])
            {
                object[] args = parameter as object[];
                RangeItemsBar range = args[0] as RangeItemsBar;
                IRange item = args[1] as IRange;
                Location loc = value as Location;
                // Tracing the example back, Start 20 gives 2 and End 60 gives 6 - 1 = 5.
                // Math.Round snaps dragged pixels to whole units and rounds midpoints to even, so
                // 2.5 becomes 2.
                item.Value = new ValuePair((int)Math.Round(loc.Start / range.Scale + range.StartPoint), (int)Math.Round(loc.End / range.Scale + range.StartPoint - range.offset));

                // The new value is already stored on the item, and it is also returned for the two
                // source bindings.
                return new object[] { range.Scale, item.Value };
            }
            return null;
        }

        #endregion
    }

    public class ValueToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter is RangeItemsBar && value is ValuePair)
            {
                RangeItemsBar range = (RangeItemsBar)parameter;
                ValuePair valuePair = (value as ValuePair);
                // A range is visible only when both ends lie within the model's Minimum and
                // Maximum. Any other case, including a non-ValuePair value, yields Hidden.
                if (valuePair.LowerValue >= range.Model.Minimum && valuePair.UpperValue <= range.Model.Maximum)
                {
                    return Visibility.Visible;
                }
            }
            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The conversion is one-way, and visibility is never written back.
            return null;
        }

        #endregion
    }

    public class StartLogicToActualConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null values map to pixel 0.
            if (values == null)
                return (double)0;
            double scale = (double)values[0];
            double start = double.Parse(values[1].ToString());
            if (parameter is RangeItemsBar)
            {
                RangeItemsBar range = (RangeItemsBar)parameter;
                // This uses the bound scale rather than range.Scale, so a change to Scale re-runs
                // the binding. For example, Minimum 0 with StartPoint 0 and Scale 10 gives 0.
                return (start - range.StartPoint) * scale;
            }
            else
            {
                return (double)0;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // If the parameter is not a bar, both returned slots stay null.
            object[] values = new object[2];
            if (parameter is RangeItemsBar)
            {
                RangeItemsBar range = (RangeItemsBar)parameter;
                values[0] = range.Scale;
                values[1] = double.Parse(value.ToString()) / range.Scale + range.StartPoint;
            }
            return values;
        }

        #endregion
    }

    public class EndLogicToActualConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null)
                return (double)0;
            double scale = (double)values[0];
            double start = double.Parse(values[1].ToString());
            if (parameter is RangeItemsBar)
            {
                RangeItemsBar range = (RangeItemsBar)parameter;
                // The end adds one offset unit. For example, Maximum 10, StartPoint 0, offset 1
                // and Scale 10 give 110.
                return (start - range.StartPoint + range.offset) * scale;
            }
            else
            {
                return (double)0;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            object[] values = new object[2];
            if (parameter is RangeItemsBar)
            {
                RangeItemsBar range = (RangeItemsBar)parameter;
                values[0] = range.Scale;
                // This inverts the end mapping, so 110 / 10 + 0 - 1 = 10.
                values[1] = double.Parse(value.ToString()) / range.Scale + range.StartPoint - range.offset;
            }
            return values;
        }

        #endregion
    }
}
