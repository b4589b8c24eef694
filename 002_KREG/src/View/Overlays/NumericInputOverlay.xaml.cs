/*
 * Shows a borderless modal numeric keypad over the main window and builds a decimal as two
 * strings, a sign and a digit text with at most one comma, from on-screen buttons, the keyboard,
 * or scale weight readings. The constructor stores the limits, fills the strings from the initial
 * value through SetInitialState, and registers for scale updates when external devices are set;
 * closing unregisters it. Edits go through FormatInput, RemoveLastChar, ToggleSign, ClearValue and
 * WeightChanged, and the property setters notify the bindings. Saving parses the strings,
 * optionally validates them with a confirmation prompt, records result, status and last action,
 * and then closes so the caller can read them through the getters.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using KREG.Common.Enums;
using KREG.Common.Subjects;
using KREG.ViewModels.Common;
using System.Diagnostics.CodeAnalysis;
using KREG.BusinessRules.Common;
using KREG.Common.Extensions;
using Scales.Dto;
using Scales.Enums;
using Button = System.Windows.Controls.Button;

namespace KREG.View.Overlays
{
    /// <summary>
    /// Interaction logic for NumericInputOverlay.xaml
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public partial class NumericInputOverlay : INotifyPropertyChanged, IOverlayGenericResult<decimal?>, IObserver
    {
        /// <summary>
        /// Maximum number of digits after the comma; 0 also hides the comma button and stops comma
        /// keys from reaching FormatInput.
        /// </summary>
        private readonly int Precision;
        /// <summary>
        /// Together with Precision this limits the integer part: with 10 and 2, up to 8 digits can
        /// be typed before the comma.
        /// </summary>
        private readonly int MaxLen;
        /// <summary>
        /// Called at save with the entered value and the min and max below; when null, no
        /// validation runs.
        /// </summary>
        private readonly Func<decimal, decimal?, decimal?, ValidationResult> ValidationFunc;
        private readonly decimal? ValidationMinValue;
        private readonly decimal? ValidationMaxValue;
        private readonly bool AllowNegativeValues;
        /// <summary>
        /// When this is not None, the overlay receives scale weight updates while it is open.
        /// </summary>
        private readonly ExternalDevices ExternalDevices;

        /// <summary>
        /// Set to Save or Abort by the buttons and read by the caller through GetLastAction.
        /// </summary>
        private OverlayLastAction lastAction;
        /// <summary>
        /// Set only on the save path; with no validation function and a non-null value it keeps its
        /// previous value.
        /// </summary>
        private ProvStatus status;

        private decimal? _Result;
        private string _Value;
        private string _Sign;
        private string _Unit;
        private bool _AbortPressed;
        private decimal? _OldValue;

        public event PropertyChangedEventHandler PropertyChanged;

        public NumericInputOverlay(decimal? initialValue, string title, string unit = null, int precision = 2,
            int maxLen = 10, Func<decimal /* validatingvalue */, decimal? /* minvalue */, decimal? /* maxvalue */,
                ValidationResult> validationFunc = null, decimal? validationMinValue = null, decimal? validationMaxValue = null, bool allowNegativeValues = true, ExternalDevices externalDevices = ExternalDevices.None)
        {
            // position window in center of main window
            Owner = App.MainWindow;
            // The main window is shaded while the overlay is shown and unshaded when it closes.
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            // Unregisters from scale updates under the same condition that the constructor uses to
            // register.
            Closing += OnWindowClosing;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            WindowStyle = WindowStyle.None;

            InitializeComponent();

            // Bindings in the grid, such as SignedValue and Unit, resolve against this instance.
            OverlayGrid.DataContext = this;

            TitleBlock.Text = title;
            // These fields must be set before SetInitialState, which reads Precision and
            // AllowNegativeValues.
            ValidationFunc = validationFunc;
            ValidationMinValue = validationMinValue;
            ValidationMaxValue = validationMaxValue;
            Precision = precision;
            MaxLen = maxLen;
            AllowNegativeValues = allowNegativeValues;
            AbortPressed = false;
            // Keeps the initial value for GetOldValue; later edits do not change it.
            OldValue = initialValue;
            ExternalDevices = externalDevices;
            SetInitialState(initialValue, unit);
            if (ExternalDevices != ExternalDevices.None)
            {
                App.MainWindow.Subjects.Register(this);
            }
        }

        #region IOverlay
        public OverlayLastAction GetLastAction()
        {
            return lastAction;
        }

        public decimal? GetOldValue()
        {
            return OldValue;
        }

        public bool CheckAbortPressed()
        {
            return AbortPressed;
        }

        public decimal? GetResult()
        {
            return Result;
        }

        public ProvStatus GetStatus()
        {
            return status;
        }
        #endregion

        #region Observer
        /// <summary>
        /// Called through the subjects registration when a scale reports a weight, for example 12.5
        /// kg becomes "12,5". It replaces the typed value directly, without FormatInput, so MaxLen
        /// and Precision do not limit it, and Sign is left as it was.
        /// </summary>
        public void WeightChanged(ScaleData scaleData)
        {
            // Formatera om KILO|GRAM (rågods) beroende på vald enhet
            AdjustUnit(scaleData);

            // Obs! denna form av decimal format (xx.dd) används av DAL, ska ej ändras
            Value = Convert.ToString(scaleData.Weight, CultureInfo.InvariantCulture).Replace(".", ",");
        }
        #endregion

        // Window mouse events
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleCursor.SetBusyState();

            base.OnMouseLeftButtonDown(e);
            // Lets the borderless window be moved by dragging it.
            DragMove();
        }

        // Buttons click events
        private void BtnNum_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();

            // The button's CommandParameter carries the digit or comma it adds; FormatInput
            // filters and limits it.
            var cmdParam = ((Button)sender).CommandParameter.ToString();
            FormatInput(cmdParam);
        }

        private void BtnSave_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();

            // Null when nothing or only a comma has been entered.
            var result = ConvertSigndeValuetoDecimal();

            // Validation runs only when a function is given and a number was entered.
            if (ValidationFunc != null && result != null)
            {
                var validation = ValidationFunc(result.Value, ValidationMinValue, ValidationMaxValue);
                if (!validation.Succeeded)
                {
                    // A failed validation asks whether the value should be saved anyway.
                    var overlay = new YesNoOverlay(validation.Message + "\n\nVill du fortfarande spara värdet?", false)
                    {
                        ShowInTaskbar = false
                    };
                    overlay.ShowDialog();

                    // Only an explicit No cancels, and the overlay then stays open with Result
                    // unchanged; Yes, or closing the prompt without an answer, saves with
                    // FORCE_VALID.
                    if (overlay.DialogResult.HasValue && !overlay.DialogResult.Value)
                    {
                        status = ProvStatus.SAVE_CANCELED;
                        return;
                    }
                    status = ProvStatus.FORCE_VALID;
                }
                else
                {
                    status = ProvStatus.VALID;
                }
            }

            // An empty entry still closes the overlay, with Result null and status SAVE_CANCELED.
            if (result == null)
            {
                status = ProvStatus.SAVE_CANCELED;
            }
            Result = result;
            AbortPressed = false;
            lastAction = OverlayLastAction.Save;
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

            // Result is not touched, so the caller still sees the initial value or the value saved
            // last.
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

        public void OnWindowClosing(object sender, CancelEventArgs e)
        {
            if (ExternalDevices != ExternalDevices.None)
            {
                App.MainWindow.Subjects.Unregister(this);
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    // Enter takes the same save path as the Save button, including the validation
                    // prompt.
                    BtnSave_OnClick(this, null);
                    break;
                case Key.Escape:
                    // Escape closes without setting AbortPressed or lastAction.
                    Close();
                    break;
                case Key.Back:
                    RemoveLastChar();
                    break;
                case Key.Delete:
                    ClearValue();
                    break;
                // When these guards fail, the keys fall through to default, and their names hold
                // no digit or comma, so FormatInput ignores them.
                case Key.OemComma when Precision > 0:
                case Key.Decimal when Precision > 0:
                    FormatInput(",");
                    break;
                case Key.OemMinus when AllowNegativeValues:
                case Key.Subtract when AllowNegativeValues:
                    ToggleSign();
                    break;
                default:
                    // Key names are reduced to digits by FormatInput, so D7 and NumPad7 both add
                    // "7" and letter keys add nothing.
                    FormatInput(e.Key.ToString());
                    break;
            }
        }

        /// <summary>
        /// Unit holds the unit as given; the brackets are added only where it is shown. Any other
        /// unit leaves the weight unconverted.
        /// </summary>
        private void AdjustUnit(ScaleData scaleData)
        {
            // A null Unit matches no case, and ToUpper makes the match case-insensitive.
            switch (Unit?.ToUpper())
            {
                case "KG":
                case "KILO":
                    if (scaleData.Unit == Units.Gram)
                    {
                        // The conversion writes into the passed ScaleData before WeightChanged
                        // formats the weight.
                        scaleData.Weight = scaleData.Weight.GramToKilo();
                    }
                    break;
                case "G":
                case "GRAM":
                    if (scaleData.Unit == Units.Kilo)
                    {
                        scaleData.Weight = scaleData.Weight.KiloToGram();
                    }
                    break;
            }
        }

        #region Properties

        public decimal? Result
        {
            get => _Result;

            set
            {
                if (Equals(_Result, value))
                    return;

                _Result = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The text that is shown, and also the text that ConvertSigndeValuetoDecimal parses.
        /// </summary>
        public string SignedValue => Sign + Value;

        public string Value
        {
            get => _Value;

            set
            {
                if (string.Equals(_Value, value, StringComparison.Ordinal))
                    return;

                _Value = value;
                // SignedValue is computed, so its change has to be raised here as well.
                OnPropertyChanged(nameof(SignedValue));
                OnPropertyChanged();
            }
        }

        public string Sign
        {
            get => _Sign;

            set
            {
                if (string.Equals(_Sign, value, StringComparison.Ordinal))
                    return;

                _Sign = value;
                OnPropertyChanged(nameof(SignedValue));
                OnPropertyChanged();
            }
        }

        public string Unit
        {
            get => _Unit;

            set
            {
                if (string.Equals(_Unit, value, StringComparison.Ordinal))
                    return;

                _Unit = value;
                OnPropertyChanged();
            }
        }

        public bool AbortPressed
        {
            get => _AbortPressed;

            set
            {
                if (_AbortPressed == value)
                    return;

                _AbortPressed = value;
                OnPropertyChanged();
            }
        }

        public decimal? OldValue
        {
            get => _OldValue;

            set
            {
                if (Equals(_OldValue, value))
                    return;

                _OldValue = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Common Methods

        /// <summary>
        /// Splits the initial value into sign and magnitude text, hides buttons according to the
        /// settings, and fills in Result.
        /// </summary>
        private void SetInitialState(decimal? initialValue, string unit)
        {
            const int isNegative = -1;

            Unit = unit;

            if (initialValue != null && initialValue < 0)
            {
                Sign = "-";
                // Multiplying by -1 removes the sign, so -3.5 gives Sign "-" and a magnitude of
                // 3.5.
                Value = (initialValue * isNegative).ToString();
            }
            else
            {
                Sign = "";
                // A null initial value gives an empty string here, so Value is never null
                // afterwards.
                Value = initialValue.ToString();
            }

            if (Precision == 0)
            {
                BtnComma.Visibility = Visibility.Hidden;
            }
            if (!AllowNegativeValues)
            {
                BtnMinus.Visibility = Visibility.Hidden;
                // A negative initial value when negatives are not allowed throws, and Sign has
                // already been set to "-" by then.
                if (initialValue < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }

            // Filled in so that GetResult returns the initial value even if nothing is saved.
            Result = ConvertSigndeValuetoDecimal();
            // The border is black when there is no initial value and red when one was given.
            BorderTextBlock.BorderBrush = initialValue == null ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.Red);
        }

        private decimal? ConvertSigndeValuetoDecimal()
        {
            // An empty value or a lone comma means no number; anything else, for example "-12,5",
            // goes to decimal.Parse.
            return Value == "" || Value == "," ? (decimal?)null : decimal.Parse(SignedValue);
        }

        private void FormatInput(string nextInput)
        {
            // Keeps only digits and commas, so "NumPad4" becomes "4".
            nextInput = Regex.Replace(nextInput, @"[^0-9,]+", "");

            if (nextInput == "") { return; }

            // Once a comma is present, further commas are ignored and digits are added only while
            // the fraction is shorter than Precision: "12,3" plus "4" gives "12,34", and a
            // following "5" is dropped.
            if (Value.Contains(","))
            {
                if (nextInput != "," && Value.Split(',')[1].Length < Precision)
                {
                    Value += nextInput;
                }
            }
            else
            {
                // A first comma is added even to an empty value, giving ",", which
                // ConvertSigndeValuetoDecimal treats as no number.
                if (nextInput == ",")
                    Value += nextInput;

                else if (Value.Length < MaxLen - Precision)
                    Value += nextInput;
            }
        }

        private void RemoveLastChar()
        {
            // When no digits are left, one more backspace clears the sign.
            if (Value.Length > 0)
            {
                Value = Value.Substring(0, Value.Length - 1);
            }
            else
            {
                Sign = "";
            }
        }

        private void ToggleSign()
        {
            // Toggles even when there are no digits, so a lone "-" is possible.
            Sign = Sign == "" ? "-" : "";
        }

        private void ClearValue()
        {
            // Clears both the digits and the sign.
            Value = "";
            Sign = "";
        }
        #endregion

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
