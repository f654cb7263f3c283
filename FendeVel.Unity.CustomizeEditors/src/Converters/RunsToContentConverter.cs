/*
 * Three one-way WPF value converters build display content from view-model data. Two of them turn
 * a list of word/status pairs into a horizontal StackPanel of TextBlocks and style each word by
 * its WordRunStatus. The multi-value converter also wraps the words in a label and parentheses, or
 * shows the label alone when there is no list. The third converter builds a rectangle path
 * geometry whose left edge moves further left for each ancestor of a tree item. Every ConvertBack
 * throws NotSupportedException, so bindings that use these converters must be one-way.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.Converters
{
    /// <summary>
    /// Any value that is not an IList of word/status pairs, null included, converts to null, so
    /// nothing is shown.
    /// </summary>
    public class RunsSchemeToContentConverter : IValueConverter
    {
        public object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            UIElement content = null;
            if (value != null && value is IList<KeyValuePair<string, WordRunStatus>>)
            {
                StackPanel sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                foreach (KeyValuePair<string, WordRunStatus> pair in value as IList<KeyValuePair<string, WordRunStatus>>)
                {
                    TextBlock tb = new TextBlock();
                    tb.Text = pair.Key;
                    // Discarded words are struck through. Every other status gets null
                    // decorations, which clears any strikethrough.
                    if (pair.Value == WordRunStatus.WORD_RUN_DISCARDED)
                    {
                        tb.TextDecorations = TextDecorations.Strikethrough;
                    }
                    else
                    {
                        tb.TextDecorations = (TextDecorationCollection)null;
                    }
                    sp.Children.Add(tb);
                }
                content = sp;
            }
            return content;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Expects at least two bound values: index 0 is the label and index 1 is the optional word
    /// list. Fewer values throw IndexOutOfRangeException.
    /// </summary>
    public class RunsToContentConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            UIElement content = null;
            // With no list, a string label becomes a single TextBlock. A non-string label without
            // a list, or a list of the wrong type, yields null.
            if (values[1] == null && values[0] != null && values[0] is string)
            {
                content = new TextBlock() { Text = values[0].ToString() };

            }
            else if (values[1] != null && values[1] is IList<KeyValuePair<string, WordRunStatus>>)
            {
                StackPanel sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                IList<KeyValuePair<string, WordRunStatus>> pairs = values[1] as IList<KeyValuePair<string, WordRunStatus>>;

                // The label is concatenated with " (". A null label contributes nothing, so the
                // text is just " (".
                TextBlock tbl = new TextBlock() { Text = values[0] + " (" };
                sp.Children.Add(tbl);
                foreach (KeyValuePair<string, WordRunStatus> pair in pairs)
                {
                    TextBlock tb = new TextBlock();
                    // IndexOf finds the pair's first equal entry, and only the last position gets
                    // no trailing space. For a, b, c the texts are "a ", "b ", "c", and with the
                    // closing block the row reads "label (a b c )".
                    tb.Text = pair.Key + (pairs.IndexOf(pair) == pairs.Count - 1 ? "" : " ");
                    // Considered words are bold, discarded ones are struck through, and all other
                    // statuses stay plain.
                    if (pair.Value == WordRunStatus.WORD_RUN_CONSIDERED)
                    {
                        tb.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);
                    }
                    else if (pair.Value == WordRunStatus.WORD_RUN_DISCARDED)
                    {
                        tb.TextDecorations = TextDecorations.Strikethrough;
                    }
                    else
                    {
                        tb.TextDecorations = null;
                    }
                    sp.Children.Add(tb);
                }
                TextBlock tbr = new TextBlock() { Text = " )" };
                sp.Children.Add(tbr);
                content = sp;
            }
            return content;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class DepthToDataConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The path goes through the points left,top right,top right,bottom left,bottom. The
            // variable named width holds the right edge's x and height holds the bottom y.
            Double xLeft = -20, yTop = -1, width = 287, height = 17;
            // With no item, the rectangle spans x from -20 to 287 and y from -1 to 17.
            if (values[0] == null)
            {                
                return Geometry.Parse(string.Format("M {0},{1} {2},{1} {2},{3} {0},{3} Z", xLeft, yTop, width, height));
            }
            else if (values[0] is FendeVel.Unity.Common.PresentationModels.Tree.ITreeViewItemPM)
            {
                FendeVel.Unity.Common.PresentationModels.Tree.ITreeViewItemPM item = values[0] as FendeVel.Unity.Common.PresentationModels.Tree.ITreeViewItemPM;
                // Depth counts the item plus each ancestor reached through Parent, so a root item
                // has depth 1.
                int depth = 1;
                while (item.Parent != null)
                {
                    item = item.Parent;
                    depth++;
                }
                // The left edge moves 19 units left per level, and the right edge is that left
                // edge plus 287. Depth 1 gives -39 to 248; depth 2 gives -58 to 229.
                Double xLeft1 = xLeft - depth * 19, yTop1 = yTop, width1 = xLeft1 + width, height1 = height;
                return Geometry.Parse(string.Format("M {0},{1} {2},{1} {2},{3} {0},{3} Z", xLeft1, yTop1, width1, height1));
            }
            // A value of any other type produces no geometry.
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
