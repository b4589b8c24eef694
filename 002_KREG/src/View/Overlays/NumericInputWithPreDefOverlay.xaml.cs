using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using KREG.BusinessRules.Common;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Common.Subjects;
using KREG.ViewModels.Common;
using PropertyChanged;
using Scales.Dto;
using System.Text.RegularExpressions;
using ValidationResult = KREG.BusinessRules.Common.ValidationResult;

namespace KREG.View.Overlays
{
    [AddINotifyPropertyChangedInterface]
    public partial class NumericInputWithPreDefOverlay: Window, IOverlayGenericResult<string>, IObserver
    {
        #region Properties

        /// <summary>
        /// Digits allowed after the comma. 0 hides the comma button and makes the comma keys do
        /// nothing, so only whole numbers can be entered.
        /// </summary>
        private readonly int Precision;
        /// <summary>
        /// Digit budget shared with Precision: the integer part gets MaxLen - Precision digits, so
        /// 10 and 2 allow 8 digits before the comma.
        /// </summary>
        private readonly int MaxLen;
        private readonly Func<decimal, ValidationResult> ValidationFunc;
        private readonly bool AllowNegativeValues;
        private readonly ExternalDevices ExternalDevices;
        private OverlayLastAction lastAction;

        public decimal? Result { get; set; }
        /// <summary>
        /// PropertyChanged.Fody raises the change for SignedValue whenever Sign or Value changes,
        /// which keeps the bound display current.
        /// </summary>
        public string SignedValue => Sign + Value;
        /// <summary>
        /// Holds only the unsigned digits, with "," as the decimal separator. The sign lives in
        /// Sign.
        /// </summary>
        public string Value { get; set; }
        public string Sign { get; set; }
        public string Unit { get; set; }
        public bool AbortPressed { get; set; }
        public decimal? OldValue { get; set; }
        public ObservableCollection<decimal> PreDefValues { get; set; }
        #endregion

        /// <summary>
        /// represents the numeric input window, you can enter a numeric value by clicking buttons or using a keyboard
        /// </summary>
        /// <param name="initialValue">the initial value of the input, can be "" as empty input</param>
        /// <param name="title">the title of the window</param>
        /// <param name="unit">the unit of the entered value, can be null</param>
        /// <param name="precision">the precision of the decimal input value, can be 0 for non decimal input values</param>
        /// <param name="maxLen">the maximum length of digits, minus the sign (eg. "-200,000,000" = 11)</param>
        /// <param name="validationFunc">a optional function delegate to validate the input value before saving</param>
        /// <param name="allowNegativeValues">can be true or false: true -> shows the "minus" button, false -> hides the "minus" button</param>
        /// <param name="preDefValues">a optional list of pre-defined values for referencing, null == none</param>

        public NumericInputWithPreDefOverlay(string  initialValue, string title, string unit = null, int precision = 2,
            int maxLen = 10, Func<decimal, ValidationResult> validationFunc = null, bool allowNegativeValues = true,
            ExternalDevices externalDevices = ExternalDevices.None, List<decimal> preDefValues = null)
        {

            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            // Unregisters from the scale subjects on every close path, using the same condition as
            // the registration below.
            Closing += OnWindowClosing;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            WindowStyle = WindowStyle.None;

            InitializeComponent();

            // The bindings for SignedValue, Unit and PreDefValues resolve against this window
            // through the grid.
            OverlayGrid.DataContext = this;

            TitleBlock.Text = title;
            ValidationFunc = validationFunc;
            Precision = precision;
            MaxLen = maxLen;
            AllowNegativeValues = allowNegativeValues;
            AbortPressed = false;
            // Null or empty means no value. Any other text must parse in the current culture, or
            // decimal.Parse throws.
            var initialValueReal = (string.IsNullOrEmpty(initialValue)) ? null : (decimal?)decimal.Parse(initialValue); 
           
            OldValue = initialValueReal;
            ExternalDevices = externalDevices;
            // Must follow the assignments above because it reads Precision and
            // AllowNegativeValues. Throws when a negative initial value is not allowed.
            SetInitialState(initialValueReal, unit, preDefValues);
            // Register the ExternalScale only if this overlay will use it, otherwise same instance will be displayed in all opened overlays and the first will close all // 250610
            if (ExternalDevices != ExternalDevices.None)
                App.MainWindow.Subjects.Register(this);        // Register the ExternalScale using the Subject-Metod which is part of the "MainWindow"
        } //Constructor
        
       /// <summary>
        /// returns the action, that the overlay has performed before closing
        /// </summary>

        public OverlayLastAction GetLastAction()
        {
            // Exit after the abort button, None after a save.
            return lastAction;
        }

        /// <summary>
        /// returns the result, that the overlay has produced before closing
        /// </summary>
        public string GetResult()
        {
            // An empty value gives "", because a null decimal? formats to an empty string.
            return Result.ToString();
        }


        /// <summary>
        /// Method for updating the text when receiving messages from the scale
        /// </summary>
        /// <param name="scaleData"></param>
        public void WeightChanged(ScaleData scaleData)
        {

            // Runs first because it rewrites scaleData.Weight in place before the weight is
            // formatted.
            AdjustUnit(scaleData);
            // Formatted with the invariant culture, then "." is swapped for ",", so 1.25 becomes
            // "1,25". The value is set directly without FormatInput, and Sign is left as it was.
            Value = Convert.ToString(scaleData.Weight, System.Globalization.CultureInfo.InvariantCulture).Replace(".", ",");
        }

        // <summary> 250609 Allow the movement/dragging of the window by clicking on an empty area
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            // DragMove needs the left button held down, which is the case inside this handler.
            DragMove();
        }

        #region Events
        /// <summary>
        /// Method for handling events from the buttons with numbers, eg. "2"
        /// </summary>
        private void BtnNum_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            var command = ((Button)sender).CommandParameter.ToString();
            FormatInput(command);
        }

        /// <summary>
        /// Method for handling events from the ok button
        /// </summary>
        private void BtnSave_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Null when Value is "" or ",". Such a result is saved without validation.
            var result = ConvertSigndeValuetoDecimal();

            if (ValidationFunc != null && result != null)
            {
                var validation = ValidationFunc.Invoke((decimal)result);
                if (!validation.Succeeded)
                {
                    if (validation.ValidationSeverity != ValidationSeverity.None)
                    {
                        var validationOverlay =
                            new YesNoOverlay(validation.Message + "\n\nVill du fortfarande spara värdet?", false)
                                {ShowInTaskbar = false};
                        validationOverlay.ShowDialog();

                        if (validationOverlay.DialogResult != true)
                        {
                            return;
                        }
                    }
                    else
                    {
                        var inputWindow = new MessageOverlay(validation.Message, MessageSeverity.Info)
                            {ShowInTaskbar = false};
                        inputWindow.ShowDialog();                    
                        return;
                    }
                } //Validation fail
            } //Validation

            // Set before Close so callers reading GetResult after the dialog see the saved value.
            Result = result;
            AbortPressed = false;
            lastAction = OverlayLastAction.None;    //Save

            Close();
        }

        /// <summary>
        /// Method for handling events from the backspace button
        /// </summary>
        private void BtnCe_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RemoveLastChar();
        }

        /// <summary>
        /// Method for handling events from the abort button
        /// </summary>
        private void BtnAbort_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            AbortPressed = true;
            lastAction = OverlayLastAction.Exit;
            Close();
        }

        /// <summary>
        /// Method for handling events from the clear button
        /// </summary>

        private void BtnC_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            ClearValue();
        }

        /// <summary>
        /// Method for handling events from the minus button
        /// </summary>
        
        private void BtnMinus_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            ToggleSign();
        }

        
        // <summary> 250614 i587
        // UnRegister all when closing the window which have requested to Register with ExternalDevices previously

        public void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // UnRegister the ExternalScale only if it was Registered before, otherwise we will have an error
            if (ExternalDevices != ExternalDevices.None)
                App.MainWindow.Subjects.Unregister(this);   // UnRegister the ExternalScale, the Subject-Metod "Unregister" part of the "MainWindow"
        }
 
        // <summary> 250610 i587
        // The inputtext is sent to the "Text" using the "FormatInput()" when the Key is matching the allowed etc.
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Return, Escape, Back and Delete act directly. The comma and minus keys respect
            // Precision and AllowNegativeValues. Other keys go through FormatInput, which strips
            // letters, so D5 or NumPad5 becomes 5.
            switch (e.Key)
            {
                // These bypass the FormatInput()
                case Key.Return: BtnSave_OnClick(this, null); break;
                case Key.Escape: Close(); break;
                case Key.Back: RemoveLastChar(); break;
                case Key.Delete: ClearValue(); break;

                // Handle the comma positions to avoid just more than one comma
                case Key.OemComma:
                    if (Precision > 0) 
                        FormatInput(","); 
                    break;
                case Key.Decimal:
                    if (Precision > 0)
                        FormatInput(",");
                    break;
                // The "minus"-sign on the keyboard will put the value into negative mode
                case Key.OemMinus:
                    if (AllowNegativeValues)
                        ToggleSign();
                    break;
                case Key.Subtract:
                    if (AllowNegativeValues)
                        ToggleSign();
                    break;
                // We will cut off any unwanted characters in the "FormatInput"
                default: FormatInput(e.Key.ToString()); break;
            }
        }

        // <summary> 231210 i286
        // When using the NumericOverlay we would not be able to scroll through the predefinied values
        // this will pass all parameters until it finds a valid UIElement

        private void Mouse_previewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Handled)
                return;

            // Marking the event handled keeps the ListView from consuming the wheel. A copy is
            // raised on the parent so the surrounding content scrolls instead.
            e.Handled = true;

            //Capture
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta) { RoutedEvent = MouseWheelEvent, Source = sender };

            //pass-through
            if (((Control)sender).Parent is UIElement)
                ((UIElement)((Control)sender).Parent).RaiseEvent(eventArg);
        }


        private void PreDefButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;
            // Cleared first so a preset replaces the input rather than appending to it. It still
            // passes the same length and precision checks.
            ClearValue();
            FormatInput(((Button) sender).Tag.ToString());
        }
        #endregion Events

        #region Implementation

        /// <summary>
        /// Method for handling adjust units when receiving messages from the scale
        /// </summary>
        /// <param name="scaleData"></param>
        private void AdjustUnit(ScaleData scaleData)
        {
            //Adjust the unit from scale to current unit
            var expectedUnit = Unit?.ToUpper();

            // Unit carries the brackets added in SetInitialState, hence the bracketed cases. A
            // null or other unit leaves the weight unconverted.
            switch (expectedUnit)
            {
                case "[KG]":
                case "[KILO]":   // the [kilo] placed as default unit on screens where evalreg originally has placed no unit
                    if (scaleData.Unit == Scales.Enums.Units.Gram)
                    {
                        // Changes the weight on the passed ScaleData itself.
                        scaleData.Weight = scaleData.Weight.GramToKilo();
                    }
                    break;

                case "[G]":
                case "[GRAM]":
                    if (scaleData.Unit == Scales.Enums.Units.Kilo)
                    {
                        scaleData.Weight = scaleData.Weight.KiloToGram();
                    }
                    break;
            }
        }

        /// <summary>
        /// set initial conditions of the form
        /// </summary>
        /// <param name="initialValue">can be integer or decimal</param>
        /// <param name="unit">can be any unit ("" for no symbol)</param>
        /// <param name="preDefValues">"null" for no preDefValues are available</param>
        private void SetInitialState(decimal? initialValue, string unit, List<decimal> preDefValues)
        {
            const int minusOne = -1;
            #region input
           
                Unit = unit;
                if (Unit != null)
                    Unit = "[" + Unit + "]";

                //control the sign of the input value and format input
                if (initialValue != null && initialValue < 0)
                {
                    Sign = "-";          //the value is negative
                    // Value keeps the magnitude and the minus goes to Sign, so -3 becomes Sign "-"
                    // and Value "3".
                    Value = (initialValue * minusOne).ToString();
                }
                else
                {
                    Sign = "";
                    // A null initial value formats to "", the empty input.
                    Value = initialValue.ToString();
                }

            #endregion
            #region restrictions

                //if there are other restrictions, set visibilities and "check" arguments (with [InitialValue], for example) here. 
                if (Precision == 0)
                {
                    BtnComma.Visibility = Visibility.Collapsed;
                }

                if (AllowNegativeValues == false)
                {
                    BtnMinus.Visibility = Visibility.Collapsed;
                    // A null value does not compare as less than zero, so an empty initial value
                    // passes.
                    if (initialValue < 0)
                        throw new ArgumentOutOfRangeException();
                }

                // Result starts as the initial value, so closing without saving still returns it
                // through GetResult.
                Result = ConvertSigndeValuetoDecimal();

                #endregion
            #region preDefs

                // Always created, so the list binds to an empty collection when no presets are
                // given.
                PreDefValues = new ObservableCollection<decimal>();
                if (preDefValues == null) return;

                foreach (var value in preDefValues)
                {
                    PreDefValues.Add(value);
                }

            #endregion
        }
        /// <summary>
        /// helper method to concatenate the sign and the value and safely convert it to decimal
        /// </summary>
        /// <returns>returns  "null" for empty value, otherwise returns Val(value)</returns>
        private decimal? ConvertSigndeValuetoDecimal()
        {
            // These cannot be parsed. A lone sign with an empty Value also yields null.
            if (Value == "" || Value == ",") return null;
            
            // Parsed in the current culture, so "," reads as the decimal separator only where that
            // culture uses it.
            return decimal.Parse(this.SignedValue);
        }

        /// <summary>
        /// helper method to concentrate the repeating code for formatting the user input
        /// </summary>
        /// <param name="nextInput">the next character to process</param>
        private void FormatInput(string nextInput)
        {
            // Remove all unwanted characters

            nextInput = Regex.Replace(nextInput, "[^0-9,]+", "");

            // Nothing usable is left after filtering, for example after a non-digit key.
            if (nextInput == "") return;

            // Once a comma exists, only digits are taken, and only while there are fewer decimals
            // than Precision. With 2, "12,34" takes no more digits.
            if (Value.Contains(","))
            {
                // Only accept a "comma"-input when there is not one already there
                if (nextInput != "," && Value.Split(',')[1].Length < Precision)

                    Value += nextInput;
            }
            else
            {
                // A comma is accepted even on empty input, giving ",". When Precision is 0 the
                // comma button is hidden and the keyboard handler skips comma keys.
                if (nextInput == ",")
                {
                    Value += nextInput;
                }
                else
                {
                    if (Value.Length < MaxLen - Precision)
                        Value += nextInput;
                }
            }
        }

        /// <summary>
        /// method for the backspace-button
        /// </summary>
        private void RemoveLastChar()
        {
            // On empty input, a backspace clears the sign instead.
            if (Value.Length > 0)
                Value = Value.Substring(0, Value.Length - 1);
            else
                Sign = "";
        }

        /// <summary>
        /// method for handling the minus-button
        /// </summary>
        private void ToggleSign()
        {
            // Does not check AllowNegativeValues. Instead, the minus button is hidden and the
            // minus keys are checked.
            Sign = (Sign == "") ? "-" : "";
        }

        /// <summary>
        /// method for handling the clear-button
        /// </summary>
        private void ClearValue()
        {
            Value = "";
            Sign = "";
        }
        #endregion
    }
}
