/*
 * Defines an attached boolean property that moves keyboard focus to an element when it is set to
 * true.
 */
using System.Windows;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls
{
    public class FocusAttacher
    {
        public static readonly DependencyProperty FocusProperty = DependencyProperty.RegisterAttached("Focus", typeof(bool), typeof(FocusAttacher),
                                                          new PropertyMetadata(false, FocusChanged));

        public static bool GetFocus(DependencyObject d)
        {
            return (bool)d.GetValue(FocusProperty);
        }
        public static void SetFocus(DependencyObject d, bool value)
        {
            d.SetValue(FocusProperty, value);
        }

        /// <summary>
        /// The callback fires only on a change, so focus is given again only after the value has
        /// gone back to false; the element must be a UIElement or the cast throws.
        /// </summary>
        private static void FocusChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                ((UIElement)sender).Focus();
            }
        }
    }
}
