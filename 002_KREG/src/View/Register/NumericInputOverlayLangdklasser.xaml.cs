/*
 * Runs a modal keypad overlay for entering a length value, with an optional minus sign and a
 * decimal comma, together with a whole-number count. On-screen buttons and Window_KeyDown both
 * pass input to the same helpers: FormatInput, RemoveLastChar, ToggleSign and ClearValue. Each
 * helper acts on whichever field the lenghtSelected and numberOfSelected flags mark as active, and
 * HandleFocus sets those flags. The typed text lives in change-notifying properties that the XAML
 * binds to through OverlayGrid's DataContext. The count result follows the typing as it happens,
 * while the length result is parsed and validated only on save. After the window closes, the
 * caller reads the result through GetResult, GetResultNumberOf, GetStatus, GetLastAction and
 * CheckAbortPressed.
 */
using KREG.Common.Enums;
using KREG.View.Overlays;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using KREG.BusinessRules.Common;
using KREG.Models;
using KREG.ViewModels.Common;
using ValidationResult = KREG.BusinessRules.Common.ValidationResult;

namespace KREG.View.Register
{
    /// <summary>
    /// Interaction logic for NumericInputOverlayLangdklasser.xaml
    /// </summary>
    public partial class NumericInputOverlayLangdklasser : Window, IOverlayGenericResult<decimal?>, INotifyPropertyChanged
    {
        /// <summary>
        /// Set to Ok by a successful save and to Abort by the abort button; closing with Escape
        /// through Window_KeyDown leaves it unchanged.
        /// </summary>
        private OverlayLastAction lastAction;
        /// <summary>
        /// Together with numberOfSelected this decides which field receives keypad input;
        /// SetInitialState and HandleFocus always set one flag true and the other false.
        /// </summary>
        private bool lenghtSelected;
        private bool numberOfSelected;

        /// <summary>
        /// Precision is the most digits allowed after the comma, and MaxLen minus Precision caps
        /// the characters before it; with the defaults 10 and 2, up to 8 integer characters are
        /// accepted.
        /// </summary>
        private readonly int Precision;
        private readonly int MaxLen;
        /// <summary>
        /// Called on save with the parsed length and the min/max bounds; its Succeeded and Message
        /// decide the status and whether a confirmation dialog appears.
        /// </summary>
        private readonly Func<decimal, decimal?, decimal?, ValidationResult> ValidationFunc;
        private readonly decimal? ValidationMinValue;
        private readonly decimal? ValidationMaxValue;
        private readonly bool AllowNegativeValues;

        /// <summary>
        /// Assigned only in BtnSave_OnClick and returned by GetStatus.
        /// </summary>
        private ProvStatus status;

        /// <summary>
        /// Parsed signed length; it is filled in at construction and replaced only when a save
        /// succeeds.
        /// </summary>
        private decimal? resultLenght;
        private int? resultNumberOf;
        /// <summary>
        /// These hold the initial length and a count of 1 as captured by the constructor; typing
        /// does not change them.
        /// </summary>
        private decimal? oldResultLength;
        private int? oldResultNumberOf;
        /// <summary>
        /// Holds the digits and comma only; the minus sign is kept apart in sign so that it can be
        /// toggled without editing the digits.
        /// </summary>
        private string valueLength;
        private string valueNumberOf;
        private string sign;
        private string unit;
        private bool abortPressed;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public decimal? ResultLenght
        {
            get => resultLenght;
            set
            {
                // Equals compares the boxed nullable values, so a setter raises no notification
                // when the value has not changed.
                if (Equals(resultLenght, value))
                    return;
                resultLenght = value;
                OnPropertyChanged(nameof(ResultLenght));
            }
        }

        public int? ResultNumberOf
        {
            get => resultNumberOf;
            set
            {
                if (Equals(resultNumberOf, value))
                    return;
                resultNumberOf = value;
                OnPropertyChanged(nameof(ResultNumberOf));
            }
        }

        public decimal? OldResultLength
        {
            get => oldResultLength;
            set
            {
                if (Equals(oldResultLength, value))
                    return;
                oldResultLength = value;
                OnPropertyChanged(nameof(OldResultLength));
            }
        }

        public int? OldResultNumberOf
        {
            get => oldResultNumberOf;
            set
            {
                if (Equals(oldResultNumberOf, value))
                    return;
                oldResultNumberOf = value;
                OnPropertyChanged(nameof(OldResultNumberOf));
            }
        }

        /// <summary>
        /// This value is computed rather than stored, so the ValueLength and Sign setters raise its
        /// change notification themselves to keep the binding current.
        /// </summary>
        public string SignedValueLength => Sign + ValueLength;

        public string ValueLength
        {
            get => valueLength;
            set
            {
                if (string.Equals(valueLength, value, StringComparison.Ordinal))
                    return;
                valueLength = value;
                OnPropertyChanged(nameof(SignedValueLength));
                OnPropertyChanged(nameof(ValueLength));
            }
        }

        public string ValueNumberOf
        {
            get => valueNumberOf;
            set
            {
                if (string.Equals(valueNumberOf, value, StringComparison.Ordinal))
                    return;
                valueNumberOf = value;
                OnPropertyChanged(nameof(ValueNumberOf));
            }
        }

        public string Sign
        {
            get => sign;
            set
            {
                if (string.Equals(sign, value, StringComparison.Ordinal))
                    return;
                sign = value;
                OnPropertyChanged(nameof(SignedValueLength));
                OnPropertyChanged(nameof(Sign));
            }
        }

        public string Unit
        {
            get => unit;
            set
            {
                if (string.Equals(unit, value, StringComparison.Ordinal))
                    return;
                unit = value;
                OnPropertyChanged(nameof(Unit));
            }
        }

        public bool AbortPressed
        {
            get => abortPressed;
            set
            {
                if (abortPressed == value)
                    return;
                abortPressed = value;
                OnPropertyChanged(nameof(AbortPressed));
            }
        }

        /// <summary>
        /// Defaults allow two decimals, ten characters in total, no validation and negative values;
        /// unit only supplies the bracketed unit label.
        /// </summary>
        public NumericInputOverlayLangdklasser(string title, decimal? initialValueLenght, AdwLangdstandard unit = null, int precisionLength = 2, int maxLenLength = 10,
            Func<decimal, decimal?, decimal?, ValidationResult> validationFunc = null, decimal? validationMinValueLength = null, decimal? validationMaxValueLength = null, bool allowNegativeValues = true)
        {
            // Owner has to be set before the window is shown so that CenterOwner can position it
            // over the main window.
            Owner = App.MainWindow;
            
            // The main window is shaded while the overlay is loaded and unshaded when it closes.
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            KeyDown += OnKeyDown;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            WindowStyle = WindowStyle.None;

            // Named elements such as OverlayGrid and TitleBlock exist only after
            // InitializeComponent, so it must run before they are touched.
            InitializeComponent();
            OverlayGrid.DataContext = this;
            TitleBlock.Text = title;

            ValidationFunc = validationFunc;
            ValidationMinValue = validationMinValueLength;
            ValidationMaxValue = validationMaxValueLength;
            Precision = precisionLength;
            MaxLen = maxLenLength;
            AllowNegativeValues = allowNegativeValues;
            AbortPressed = false;
            OldResultLength = initialValueLenght;
            OldResultNumberOf = 1;
           
            // Runs last because it reads Precision and AllowNegativeValues, which are assigned
            // just above.
            SetInitialState(initialValueLenght, unit);
        }

        public decimal? GetOldValueLength()
        {
            return OldResultLength;
        }

        public bool CheckAbortPressed()
        {
            return AbortPressed;
        }

        public decimal? GetResult()
        {
            return ResultLenght;
        }

        public int? GetResultNumberOf()
        {
            return ResultNumberOf;
        }

        public ProvStatus GetStatus()
        {
            return status;
        }

        public OverlayLastAction GetLastAction()
        {
            return lastAction;
        }

        /// <summary>
        /// Marks Escape as handled; closing on Escape happens in Window_KeyDown.
        /// </summary>
        private static void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                e.Handled = true;
        }

        private void TextBlockNumberOf_OnGotFocus(object sender, RoutedEventArgs e)
        {
            HandleFocus(sender);
        }

        private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HandleFocus(sender);
        }

        /// <summary>
        /// Lets the borderless window be dragged by pressing anywhere on it that does not handle
        /// the click itself.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            DragMove();
        }

        /// <summary>
        /// The digit comes from the button's CommandParameter; SetBackgroundClolor runs first so
        /// that a highlighted value is replaced instead of appended to.
        /// </summary>
        private void BtnNum_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            var button = (Button)sender;
            var result = button.CommandParameter.ToString();

            SetBackgroundClolor();
            FormatInput(result);
        }

        private void BtnSave_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Both fields must show text before anything is parsed; on failure a warning has
            // already been shown and the window stays open.
            if (!ValidateInput())
            {
                return;
            }

            // Null when the length text is empty or is only a comma.
            var value = ConvertSigndeValuetoDecimal();
            // Validation runs only when a function was supplied and a value was parsed; otherwise
            // this block leaves status as it was.
            if (ValidationFunc != null && value != null)
            {
                var result = ValidationFunc(value.Value, ValidationMinValue, ValidationMaxValue);
                if (!result.Succeeded)
                {
                    // Asks whether to keep the out-of-range value. A No answer sets OverRideNeeded
                    // and returns without closing. A Yes answer, or a dialog closed with no
                    // result, falls through to OutsideIntervalApproved.
                    var dialog = new YesNoOverlay(result.Message + "\n\nVill du fortfarande spara värdet?", false) { ShowInTaskbar = false };
                    dialog.ShowDialog();
                    if (dialog.DialogResult != null)
                    {
                        if (!dialog.DialogResult.Value)
                        {
                            status = ProvStatus.OverRideNeeded;
                            return;
                        }
                    }
                    status = ProvStatus.OutsideIntervalApproved;
                }
                else
                {
                    status = ProvStatus.Ok;
                }
            }
            // The length field can pass ValidateInput while holding just ",", and that text parses
            // to null here.
            if(value == null)
            {
                status = ProvStatus.OverRideNeeded;
            }
            
            // Only the length result is written on save; ResultNumberOf has already been kept
            // current by FormatInput and RemoveLastChar.
            ResultLenght = value;
            AbortPressed = false;
            lastAction = OverlayLastAction.Ok;
            Close();
        }

        private void BtnCe_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RemoveLastChar();
        }

        private void BtnAbort_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Abort also closes the window, but it leaves the result properties at whatever values
            // they last held.
            AbortPressed = true;
            lastAction = OverlayLastAction.Abort;
            Close();
        }

        private void BtnC_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            ClearValue();
        }

        private void BtnMinus_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            ToggleSign();
        }

        /// <summary>
        /// Return runs the same save path as the save button, passing null event args, which
        /// BtnSave_OnClick does not read. Escape closes the window without setting lastAction or
        /// AbortPressed.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                    BtnSave_OnClick(this, null);
                    break;
                case Key.Escape:
                    Close();
                    break;
                case Key.Back:
                    RemoveLastChar();
                    break;
                case Key.Delete:
                    ClearValue();
                    break;
                // The comma key is only accepted when decimals are allowed, matching the comma
                // button that SetInitialState hides when Precision is 0.
                case Key.OemComma:
                    if (Precision > 0)
                        FormatInput(",");
                    break;
                case Key.Decimal:
                    if (Precision > 0)
                        FormatInput(",");
                    break;
                // Both minus keys are ignored when negative values are disallowed, as is the
                // hidden minus button.
                case Key.OemMinus:
                    if (AllowNegativeValues)
                        ToggleSign();
                    break;
                case Key.Subtract:
                    if (AllowNegativeValues)
                        ToggleSign();
                    break;
                // Tab is marked handled and focus is moved to the next element by hand from the
                // element that raised the key.
                case Key.Tab:
                    e.Handled = true;
                    if (e.OriginalSource is UIElement element)
                    {
                        element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    }
                    break;
                // The key's enum name is passed through, and FormatInput strips everything except
                // digits and commas. Key.D7 becomes "7", Key.NumPad3 becomes "3", and a key such
                // as A becomes empty and is ignored. SetBackgroundClolor still runs first for any
                // of these keys.
                default:
                    SetBackgroundClolor();
                    FormatInput(e.Key.ToString());
                    break;
            }
        }

        /// <summary>
        /// A CornflowerBlue background marks a value that HandleFocus highlighted, so the first new
        /// input empties the active field and resets the background to white. The casts expect both
        /// backgrounds to be SolidColorBrush.
        /// </summary>
        private void SetBackgroundClolor()
        {
            if (lenghtSelected)
                {
                    if (((SolidColorBrush)TextBlockLength.Background).Color == Colors.CornflowerBlue)
                    {
                        ValueLength = string.Empty;
                        TextBlockLength.Background = new SolidColorBrush(Colors.White);
                    }
                }
                else if (((SolidColorBrush)TextBlockNumberOf.Background).Color == Colors.CornflowerBlue)
                {
                    ValueNumberOf = string.Empty;
                    TextBlockNumberOf.Background = new SolidColorBrush(Colors.White);
                }
        }

        /// <summary>
        /// Checks the displayed TextBlock text, not the parsed values. The length is tested first,
        /// so when both fields are empty only the length warning appears.
        /// </summary>
        private bool ValidateInput()
        {
            if(TextBlockNumberOf.Text != string.Empty && TextBlockLength.Text != string.Empty)
            {
                return true;
            } 
            if(TextBlockLength.Text == string.Empty)
            {
                new MessageOverlay("Längdklass är inte angiven", MessageSeverity.Warning){ShowInTaskbar = false}.ShowDialog();
                return false;
            }
            if(TextBlockNumberOf.Text != string.Empty)
            {
                return true;
            }
            new MessageOverlay("Antal individer är inte angivet", MessageSeverity.Warning) { ShowInTaskbar = false }.ShowDialog();
            return false;


        }

        /// <summary>
        /// Picks the active field by the control's name. The active field gets a red border and the
        /// other field's highlight is removed. A non-empty active field is painted CornflowerBlue
        /// so that the next keypad input replaces its contents.
        /// </summary>
        private void HandleFocus(object sender)
        {
            var textBlock = sender as TextBlock;
            if (textBlock == null)
                return;
            switch (textBlock.Name)
            {
                case "TextBlockLength":
                    BorderTextBlockNumberOf.BorderBrush = new SolidColorBrush(Colors.Black);
                    BorderTextBlockLength.BorderBrush = new SolidColorBrush(Colors.Red);
                    TextBlockNumberOf.Background = new SolidColorBrush(Colors.White);
                    if(!string.IsNullOrEmpty(textBlock.Text))
                        TextBlockLength.Background = new SolidColorBrush(Colors.CornflowerBlue);
                    lenghtSelected = true;
                    numberOfSelected = false;

                    break;
                case "TextBlockNumberOf":
                    BorderTextBlockLength.BorderBrush = new SolidColorBrush(Colors.Black);
                    BorderTextBlockNumberOf.BorderBrush = new SolidColorBrush(Colors.Red);
                    TextBlockLength.Background = new SolidColorBrush(Colors.White);
                    if (!string.IsNullOrEmpty(textBlock.Text))
                               TextBlockNumberOf.Background = new SolidColorBrush(Colors.CornflowerBlue);
                        lenghtSelected = false;
                        numberOfSelected = true;
                    break;
            }
        }


        /// <summary>
        /// Splits the initial value into sign and magnitude, so -12.5 gives Sign "-" and the
        /// magnitude formatted with the current culture. A null value gives an empty string,
        /// because a nullable without a value formats as empty.
        /// </summary>
        private void SetInitialState(decimal? initialValue, AdwLangdstandard adwLangdstandard)
        {
            const int MULTIPLIER = -1;
            Unit = adwLangdstandard?.LgrstdEnhet;
            if(Unit != null)
                Unit = "[" + Unit + "]";


            if (initialValue != null && initialValue < 0)
            {
                Sign = "-";
                ValueLength = (initialValue * MULTIPLIER).ToString();
            }
            else
            {
                Sign = "";
                ValueLength = (initialValue).ToString();
            } 

            // With no decimals allowed, the comma button is hidden.
            if (Precision == 0)
                BtnComma.Visibility = Visibility.Collapsed;

            // When negatives are disallowed, the minus button is hidden and a negative initial
            // value throws ArgumentOutOfRangeException.
            if (!AllowNegativeValues)
            {
                BtnMinus.Visibility = Visibility.Collapsed;

                if (initialValue < 0)
                    throw new ArgumentOutOfRangeException();
            }

            // The result starts as the parsed initial value, so GetResult returns it even if
            // nothing is saved.
            ResultLenght = ConvertSigndeValuetoDecimal();
            BorderTextBlockLength.BorderBrush = new SolidColorBrush(Colors.Red);
            BorderTextBlockNumberOf.BorderBrush = new SolidColorBrush(Colors.Black);

            lenghtSelected = true;
            numberOfSelected = false;
            // The count always starts at "1", and its result is set to match.
            ValueNumberOf = "1";
            ResultNumberOf = Convert.ToInt16(ValueNumberOf);

        }

        /// <summary>
        /// decimal.Parse reads Sign plus ValueLength using the current culture; for example, "-"
        /// and "3,25" give -3.25 where the comma is the decimal separator.
        /// </summary>
        private decimal? ConvertSigndeValuetoDecimal()
        {
            if (ValueLength == "" || ValueLength == ",")   
                return null;
            return decimal.Parse(SignedValueLength);
        }

        private void FormatInput(string nextInput)
        {
            // Removes every character that is not a digit or a comma, so enum key names reduce to
            // their digit.
            nextInput = System.Text.RegularExpressions.Regex.Replace(nextInput, "[^0-9,]+", "");

            if (nextInput == "")
                return;
            if (lenghtSelected)
            {
                
                    // Once a comma is present, further commas are ignored and digits are appended
                    // only while the fractional part is shorter than Precision; with Precision 2,
                    // "4,25" takes no more digits.
                    if (ValueLength.Contains(","))
                    {
                        if (nextInput != "," && ValueLength.Split(',')[1].Length < Precision)
                        {
                            ValueLength += nextInput;
                        }
                    }
                    else if (nextInput == ",")
                    {
                        ValueLength += nextInput;
                    }
                    else if (ValueLength.Length < MaxLen - Precision)
                    {
                        ValueLength += nextInput;
                    }
               
            }
            else if (numberOfSelected)
            {
                // A digit is kept only if the extended text still parses as a short, so the count
                // stops at 32767; for example, appending "8" to "3276" is rejected.
                if (short.TryParse(ValueNumberOf + nextInput, out var number))
                {
                    ValueNumberOf += nextInput;
                    ResultNumberOf = number;
                }
            } 
        }

        /// <summary>
        /// Backspace on the length removes the last character, and on an already empty length it
        /// clears the sign instead. For the count, ResultNumberOf is recomputed only while some
        /// text remains, since Convert.ToInt16 is never called on empty text.
        /// </summary>
        private void RemoveLastChar()
        {
            if (lenghtSelected)
            {
                if (ValueLength.Length > 0)
                {
                    ValueLength = ValueLength.Substring(0, ValueLength.Length - 1);
                }
                else
                {
                    Sign = "";
                }
            }
            else if (numberOfSelected)
            {
                if (ValueNumberOf.Length > 0)
                {
                    ValueNumberOf = ValueNumberOf.Substring(0, ValueNumberOf.Length - 1);
                    if (ValueNumberOf.Length > 0)
                        ResultNumberOf = Convert.ToInt16(ValueNumberOf);
                }
            } 
        }

        /// <summary>
        /// Only the length carries a sign; toggling while the count is selected does nothing.
        /// </summary>
        private void ToggleSign()
        {
            if(lenghtSelected)
                Sign = Sign == "" ? "-" : "";
        }

        /// <summary>
        /// Clearing the length also drops its sign and removes any highlight. Clearing the count
        /// empties its text but does not change ResultNumberOf.
        /// </summary>
        private void ClearValue()
        {
            if (lenghtSelected)
            {
                if (((SolidColorBrush)TextBlockLength.Background).Color == Colors.CornflowerBlue)
                {
                    TextBlockLength.Background = new SolidColorBrush(Colors.White);
                }
                ValueLength = string.Empty;
                Sign = string.Empty;
            }
            else if(numberOfSelected)
            {
                if (((SolidColorBrush)TextBlockNumberOf.Background).Color == Colors.CornflowerBlue)
                {
                    TextBlockNumberOf.Background = new SolidColorBrush(Colors.White);
                }
                ValueNumberOf = string.Empty;
            } 
        }
    }
}
