/*
 * A numeric entry control built around the textInput text box and up/down handlers. It holds a
 * nullable double Value kept between Minimum and Maximum and rounded to DecimalPlaces. Dependency
 * property callbacks keep these rules: coercion clamps and rounds, and changes to Minimum, Maximum
 * or DecimalPlaces re-coerce the properties that depend on them. Every Value change rewrites the
 * text and raises the bubbling ValueChanged routed event. Typed characters are filtered one at a
 * time, the whole text is checked when the box loses focus, and bad text is replaced by the last
 * valid value. A private clone of the culture's NumberFormatInfo sets how many decimals are shown.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace FendeVel.Unity.CustomizeEditors.Controls {
    public partial class NumericSpinner : UserControl {
        private const double DefaultMinValue = int.MinValue;
        /// <summary>
        /// The default Value equals the default Minimum. With 0 decimal places, an untouched
        /// control shows int.MinValue as a whole number.
        /// </summary>
        private const double DefaultValue = int.MinValue;
        private const double DefaultMaxValue = int.MaxValue;
        private const double DefaultChange = 1;
        private const int DefaultDecimalPlaces = 0;

        /// <summary>
        /// This is the last non-null Value seen by OnValueChanged. The text box falls back to it
        /// when text entered on losing focus is rejected.
        /// </summary>
        private double lastValidValue = DefaultValue;

        /// <summary>
        /// When this is false, the static Value coercion and CoerceMaximum pass values through, and
        /// the Minimum and Maximum change handlers skip re-coercion. Lost-focus entry and the arrow
        /// steps call the instance CoerceValue directly, so they still clamp and round.
        /// </summary>
        public static readonly DependencyProperty AutoCoerceValueProperty =
            DependencyProperty.Register("AutoCoerceValue",
                                        typeof(bool),
                                        typeof(NumericSpinner),
                                        new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value",
                                        typeof(double?),
                                        typeof(NumericSpinner),
                                        new FrameworkPropertyMetadata(DefaultValue, OnValueChanged, CoerceValue));

        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum",
                                        typeof(double),
                                        typeof(NumericSpinner),
                                        new FrameworkPropertyMetadata(DefaultMinValue, OnMinimumChanged, CoerceMinimum));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum",
                                        typeof(double),
                                        typeof(NumericSpinner),
                                        new FrameworkPropertyMetadata(DefaultMaxValue, OnMaximumChanged, CoerceMaximum));

        /// <summary>
        /// ValidateChange makes SetValue throw for a zero or negative step.
        /// </summary>
        public static readonly DependencyProperty ChangeProperty =
            DependencyProperty.Register("Change",
                                        typeof(double),
                                        typeof(NumericSpinner),
                                        new FrameworkPropertyMetadata(DefaultChange, OnChangeChanged, CoerceChange),
                                        ValidateChange);

        public static readonly DependencyProperty DecimalPlacesProperty =
            DependencyProperty.Register("DecimalPlaces",
                                        typeof(int),
                                        typeof(NumericSpinner),
                                        new FrameworkPropertyMetadata(DefaultDecimalPlaces, OnDecimalPlacesChanged),
                                        ValidateDecimalPlaces);

        public static readonly RoutedEvent ValueChangedEvent =
           EventManager.RegisterRoutedEvent("ValueChanged",
                                            RoutingStrategy.Bubble,
                                            typeof(RoutedPropertyChangedEventHandler<double?>),
                                            typeof(NumericSpinner));

        /// <summary>
        /// A clone is used so NumberDecimalDigits can be set per control without touching the
        /// culture's own format object.
        /// </summary>
        private NumberFormatInfo _numberFormatInfo = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();

        /// <summary>
        /// The handler is registered with handledEventsToo set to true, so a mouse down still
        /// reaches it after a child such as the text box has handled it.
        /// </summary>
        static NumericSpinner() {
            EventManager.RegisterClassHandler(
                typeof(NumericSpinner),
                Mouse.MouseDownEvent,
                new MouseButtonEventHandler(OnMouseLeftButtonDown),
                true);
        }

        public NumericSpinner() {
            InitializeComponent();

            // Set a culture independent number of decimal digits
            _numberFormatInfo.NumberDecimalDigits = DecimalPlaces;

            // Intialize the textInput
            textInput.Text = ValueString;
            textInput.LostFocus += OnTextInputLostFocus;

            Focusable = true;
            GotFocus += OnGotFocus;
        }

        private void OnTextInputLostFocus(object sender, RoutedEventArgs e) {
            double val = 0;
            // The text is rejected if it is empty, does not match the pattern, or does not parse.
            // For example, a lone "-" matches the pattern but fails TryParse, so the last valid
            // value is restored. Empty text never clears Value to null.
            if (string.IsNullOrEmpty(textInput.Text) || !IsInputValid(textInput.Text) || !double.TryParse(textInput.Text, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out val)) {
                textInput.Text = lastValidValue.ToString("f", _numberFormatInfo);
            }
            else {
                // Clamping here ignores AutoCoerceValue. UpdateTextBox is called explicitly
                // because an unchanged Value raises no change callback. For example, with Value 5
                // and 0 decimals, typing "5.4" coerces to 5, and only this call rewrites the text
                // to "5".
                Value = CoerceValue(val);
                UpdateTextBox(Value);
            }
        }

        private bool IsInputValid(string text) {
            // The pattern allows an optional minus sign, digits, and an optional decimal separator
            // followed by digits, so "", "5." and ".5" all match. The "." in the pattern is
            // swapped for the culture separator, so "\." becomes "\," when the separator is a
            // comma.
            Regex r = new Regex("^(-?\\d*)(\\.\\d*)?$".Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
            return r.IsMatch(text);
        }

        #region Properties
        public bool AutoCoerceValue {
            get { return (bool)GetValue(AutoCoerceValueProperty); }
            set { SetValue(AutoCoerceValueProperty, value); }
        }

        public double? Value {
            get { return (double?)GetValue(ValueProperty); }
            set {
                SetValue(ValueProperty, value);
            }
        }

        private static void OnValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            NumericSpinner numericSpinner = (NumericSpinner)obj;
            double? oldValue = (double?)args.OldValue;
            double? newValue = (double?)args.NewValue;

            RoutedPropertyChangedEventArgs<double?> e =
                       new RoutedPropertyChangedEventArgs<double?>(oldValue,
                                                                 newValue,
                                                                 ValueChangedEvent);

            numericSpinner.OnValueChanged(e);

            // When Value is set to null, the previous number is kept as the fallback.
            numericSpinner.lastValidValue = newValue.HasValue ? newValue.Value : oldValue.Value;
        }

        /// <summary>
        /// An override has to call this base method to keep the text box and the routed event in
        /// step.
        /// </summary>
        protected virtual void OnValueChanged(RoutedPropertyChangedEventArgs<double?> args) {
            UpdateTextBox(args.NewValue);

            RaiseEvent(args);
        }


        /// <summary>
        /// Null passes through, so Value can be cleared while auto-coercion is on.
        /// </summary>
        private static object CoerceValue(DependencyObject element, object value) {
            if (value == null) {
                return value;
            }
            NumericSpinner numericSpinner = element as NumericSpinner;
            if ((numericSpinner != null) && numericSpinner.AutoCoerceValue) {
                value = numericSpinner.CoerceValue((double)value);
            }
            return value;
        }

        private double CoerceValue(double value) {
            // Clamps first, then rounds with the default to-even midpoint rule. With Minimum 0,
            // Maximum 10 and 1 decimal place, 12.34 becomes 10 and 3.456 becomes 3.5. With 0
            // decimal places, 2.5 becomes 2.
            return Math.Round(Math.Max(Minimum, Math.Min(Maximum, value)), DecimalPlaces);
        }


        public double Minimum {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        private static void OnMinimumChanged(DependencyObject element,
            DependencyPropertyChangedEventArgs args) {
            NumericSpinner numericSpinner = element as NumericSpinner;
            if ((numericSpinner != null) && numericSpinner.AutoCoerceValue) {
                // Re-coercing Maximum lets CoerceMaximum raise it to the new Minimum. For example,
                // with Minimum 0, Maximum 10 and Value 5, setting Minimum to 15 lifts Maximum to
                // 15, then Value to 15. A null Value compares false and is left alone.
                if (numericSpinner.Minimum > numericSpinner.Maximum) {
                    element.CoerceValue(MaximumProperty);
                }
                if(numericSpinner.Minimum > numericSpinner.Value) {
                    element.CoerceValue(ValueProperty);
                }
            }
        }

        private static object CoerceMinimum(DependencyObject element,
           object value) {
            double minimum = (double)value;
            NumericSpinner numericSpinner = element as NumericSpinner;
            // This only rounds. It does not check AutoCoerceValue or Maximum, so the change
            // handler above restores the order.
            return Math.Round(minimum, numericSpinner.DecimalPlaces);
        }


        public double Maximum {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        private static void OnMaximumChanged(DependencyObject element, DependencyPropertyChangedEventArgs args) {
            NumericSpinner numericSpinner = element as NumericSpinner;
            if ((numericSpinner != null) && numericSpinner.AutoCoerceValue) {
                // Lowering Maximum pulls Value down. A null Value compares false here.
                if (numericSpinner.Maximum < numericSpinner.Value) {
                    element.CoerceValue(ValueProperty);
                }
            }
        }

        private static object CoerceMaximum(DependencyObject element, object value) {
            NumericSpinner numericSpinner = element as NumericSpinner;
            if ((numericSpinner != null) && numericSpinner.AutoCoerceValue) {
                // Keeps Maximum at or above Minimum. For example, with Minimum 5, setting Maximum
                // to 3 stores 5.
                return Math.Round(Math.Max((double)value, numericSpinner.Minimum), numericSpinner.DecimalPlaces);
            }
            return value;
        }

        public double Change {
            get { return (double)GetValue(ChangeProperty); }
            set { SetValue(ChangeProperty, value); }
        }

        private static bool ValidateChange(object value) {
            return (double)value > 0;
        }

        private static void OnChangeChanged(DependencyObject element,
            DependencyPropertyChangedEventArgs args) {
        }

        private static object CoerceChange(DependencyObject element, object value) {
            double change = (double)value;
            NumericSpinner numericSpinner = (NumericSpinner)element;
            // If rounding made the step smaller, the smallest step for the decimal places is used
            // instead, so Change never rounds to 0. With 1 decimal place, 0.04 becomes 0.1 and
            // 0.26 becomes 0.3. With 0 places, 0.3 becomes 1.
            double ret = Math.Round(change, numericSpinner.DecimalPlaces);
            if (ret < change) {
                ret = smallestFordoublePlaces(numericSpinner.DecimalPlaces);
            }
            return ret;
        }

        /// <summary>
        /// Divides 1 by ten once per place, so 2 places give 0.01 (as near as a double allows).
        /// </summary>
        private static double smallestFordoublePlaces(int doublePlaces) {
            if (doublePlaces < 0) {
                throw new ArgumentException("doublePlaces");
            }
            double smallest = 1.0;
            for (int i = 0; i < doublePlaces; i++) {
                smallest /= 10.0;
            }
            return smallest;
        }

        public int DecimalPlaces {
            get { return (int)GetValue(DecimalPlacesProperty); }
            set { SetValue(DecimalPlacesProperty, value); }
        }

        private static void OnDecimalPlacesChanged(DependencyObject element,
            DependencyPropertyChangedEventArgs args) {
            NumericSpinner ctl = (NumericSpinner)element;
            // Minimum is coerced before Maximum because CoerceMaximum reads Minimum. Value is
            // coerced last because it clamps to both.
            ctl.CoerceValue(ChangeProperty);
            ctl.CoerceValue(MinimumProperty);
            ctl.CoerceValue(MaximumProperty);
            ctl.CoerceValue(ValueProperty);

            // The digit count is updated before the text is rewritten, so the text shows the new
            // number of decimals.
            ctl._numberFormatInfo.NumberDecimalDigits = ctl.DecimalPlaces;

            // Update text
            ctl.UpdateTextBox(ctl.Value);
        }

        private static bool ValidateDecimalPlaces(object value) {
            int val = (int)value;
            return val >= 0;
        }

        private string ValueString {
            get {
                if (Value.HasValue) {
                    return Value.Value.ToString("f", _numberFormatInfo);
                }
                else {
                    return "";
                }
            }
        }

        private string DefaultValueString {
            get { return DefaultValue.ToString("f", _numberFormatInfo); }
        }

        #endregion // Properties

        #region Update textbox
        private void UpdateTextBox(double? value) {
            textInput.Text = value.HasValue ? value.Value.ToString("f", _numberFormatInfo) : "";
        }
        #endregion // Update textbox

        #region Events: move focus when mouse clicks and disallow space key toggling
        /// <summary>
        /// Registered for MouseDownEvent, so any mouse button focuses the control when focus is not
        /// already inside it. Focus is then passed on to the text box by OnGotFocus. The event is
        /// marked handled only if Focus succeeds or it was already handled.
        /// </summary>
        private static void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            NumericSpinner ctl = (NumericSpinner)sender;
            if (!ctl.IsKeyboardFocusWithin) {
                e.Handled = ctl.Focus() || e.Handled;
            }
        }

        /// <summary>
        /// Up and Down step the value and Space is swallowed. Enter moves focus to the next
        /// element, which makes the text box lose focus and so commits the typed text.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Up) {
                OnIncrease();
                e.Handled = true;
            }
            if (e.Key == Key.Down) {
                OnDecrease();
                e.Handled = true;
            }
            if (e.Key == Key.Space) {
                e.Handled = true;
            }
            if (e.Key == Key.Return || e.Key == Key.Enter) {
                var element = e.OriginalSource as UIElement;
                e.Handled = true;
                element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
        #endregion

        #region Events: ensure valid numeric input
        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e) {
            // Only single characters are screened here. The full number format is checked when the
            // text box loses focus.
            e.Handled = !IsTextAllowed(e.Text);
        }

        private bool IsTextAllowed(string text) {
            // The set is built from the culture's symbols. For en-US it is "[^0-9.+-]+", and a
            // trailing "-" in a character class is literal.
            Regex regex = new Regex("[^0-9"+_numberFormatInfo.NumberDecimalSeparator + _numberFormatInfo.PositiveSign+ _numberFormatInfo.NegativeSign + "]+"); 
            return !regex.IsMatch(text);
        }
        #endregion

        #region Events: increase/decrease value with arrow up/down buttons
        private void OnUpClick(object sender, RoutedEventArgs e) {
            OnIncrease();
        }

        /// <summary>
        /// A null Value starts at +Change; otherwise the sum is clamped. For example, with Value
        /// 9.5, Change 1 and Maximum 10, the result is 10.
        /// </summary>
        private void OnIncrease() {
            if (!Value.HasValue) {
                Value = Change;
            }
            else {
                Value = CoerceValue(Value.Value + Change);
            }
        }

        private void OnDownClick(object sender, RoutedEventArgs e) {
            OnDecrease();
        }

        private void OnDecrease() {
            if (!Value.HasValue) {
                // A null Value starts at -Change, the mirror of OnIncrease.
                Value = -Change;
            }
            else {
                Value = CoerceValue(Value.Value - Change);
            }
        }
        #endregion

        /// <summary>
        /// Focus given to the control moves on to the text box, so typing works right after a click
        /// or Tab.
        /// </summary>
        private void OnGotFocus(object sender, RoutedEventArgs e) {
            textInput.Focus();
        }

        public event RoutedPropertyChangedEventHandler<double?> ValueChanged {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        private delegate void UpdateTextBoxDelegate(double? value, bool isForce);
    }
}
