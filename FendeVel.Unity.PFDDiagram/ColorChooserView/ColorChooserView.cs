/*
 * Builds one button for each BackgroundNodeColor value, painted with that colour's brush, and a
 * click raises ColorPicked with that button's colour. The two setters only change how the buttons
 * look, by walking the button map, and never raise ColorPicked themselves.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FendeVel.Unity.PFDDiagram.Shapes;

namespace FendeVel.Unity.PFDDiagram.ColorChooserView
{
    /// <summary>A row of colour swatches; the selected one is framed thick, the default one is marked with an asterisk.</summary>
    public class ColorChooserView : UserControl, IColorChooserView
    {
        /// <summary>
        /// Holds one entry per enum value, filled in the constructor. The setters rely on it
        /// covering every colour.
        /// </summary>
        private readonly Dictionary<BackgroundNodeColor, Button> buttons = new Dictionary<BackgroundNodeColor, Button>();

        public ColorChooserView()
        {
            var panel = new WrapPanel { Margin = new Thickness(8) };
            foreach (BackgroundNodeColor c in Enum.GetValues(typeof(BackgroundNodeColor)))
            {
                // The click handler captures this copy, so each button reports its own colour.
                var color = c;
                var b = new Button { Width = 48, Height = 32, Margin = new Thickness(4), Background = ColorManager.GetBrushFor(c), BorderBrush = Brushes.Gray, ToolTip = c.ToString() };
                b.Click += (s, e) => { var h = ColorPicked; if (h != null) h(this, new ColorPickedEventArgs(color)); };
                buttons[c] = b;
                panel.Children.Add(b);
            }
            Content = panel;
        }

        public event EventHandler<ColorPickedEventArgs> ColorPicked;

        public BackgroundNodeColor DefaultColor
        {
            // Only the button whose colour equals value shows the asterisk; all the other buttons
            // get no content.
            set { foreach (var kv in buttons) kv.Value.Content = kv.Key == value ? "*" : null; }
        }

        public BackgroundNodeColor SelectedColor
        {
            set { foreach (var kv in buttons) kv.Value.BorderThickness = new Thickness(kv.Key == value ? 3 : 1); }
        }
    }
}
