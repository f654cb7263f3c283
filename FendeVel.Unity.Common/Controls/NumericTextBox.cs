/*
 * A text box that rejects any input that is not all digits, whether typed or pasted.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FendeVel.Unity.Common.Controls
{
    /// <summary>A text box that takes only digits, typed or pasted.</summary>
    public class NumericTextBox : TextBox
    {
        public NumericTextBox()
        {
            // Pasting does not raise PreviewTextInput, so a separate pasting handler is needed to
            // filter it.
            DataObject.AddPastingHandler(this, OnPasting);
        }

        private static bool IsDigits(string text)
        {
            // char.IsDigit also accepts Unicode decimal digits from other scripts, not only 0 to
            // 9.
            foreach (char c in text)
                if (!char.IsDigit(c))
                    return false;
            // An empty string counts as digits.
            return true;
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (!IsDigits(e.Text))
                e.Handled = true;
            base.OnPreviewTextInput(e);
        }

        private void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            string text = e.DataObject.GetData(typeof(string)) as string;
            // Pastes that have no string form, such as images, are cancelled too.
            if (text == null || !IsDigits(text))
                e.CancelCommand();
        }
    }
}
