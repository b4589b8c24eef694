/*
 * Holds one row of MultiParamOverlay: a title, the current choice, and delegates that open an
 * editor for the choice, format it as text, validate it and react after it changes. Each setter
 * raises PropertyChanged only when the value actually differs. Changes to Choice and ChoiceToStr
 * also announce ChoiceString, and changes to IsEnabled also announce Style. Both of those are
 * computed on read, so bound buttons refresh their text and look.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using KREG.BusinessRules.Common;

namespace KREG.View.Overlays
{
    public class MultiParamOverlayData : INotifyPropertyChanged
    {
        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal)) return;
                _title = value;
                NotifyOfPropertyChange();
            }
        }

        public object Choice
        {
            get => _choice;
            set
            {
                // The static Equals handles nulls and uses value equality for boxed values.
                // Assigning a boxed 5 over a boxed 5 therefore raises nothing.
                if (Equals(_choice, value)) return;
                _choice = value;
                // ChoiceString has no field of its own, so bindings learn it changed only through
                // this extra notification.
                NotifyOfPropertyChange("ChoiceString");
                NotifyOfPropertyChange();
            }
        }

        public Func<object, Window> InitInnerOverlay
        {
            get => _initInnerOverlay;
            set
            {
                // Delegate equality compares the target and method, so assigning a new delegate
                // for the same method on the same target raises no notification.
                if (Equals(_initInnerOverlay, value)) return;
                _initInnerOverlay = value;
                NotifyOfPropertyChange();
            }
        }

        public Func<object, string> ChoiceToStr
        {
            get => _choiceToStr;
            set
            {
                if (Equals(_choiceToStr, value)) return;
                _choiceToStr = value;
                NotifyOfPropertyChange("ChoiceString");
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Formatted again on every read, so ChoiceToStr must be non-null whenever this property is
        /// bound.
        /// </summary>
        public string ChoiceString => ChoiceToStr.Invoke(Choice);

        public Func<object, ValidationResult> ValidationFunc
        {
            get => _validationFunc;
            set
            {
                if (Equals(_validationFunc, value)) return;
                _validationFunc = value;
                NotifyOfPropertyChange();
            }
        }

        public Action<object> PostSelectFunc
        {
            get => _postSelectFunc;
            set
            {
                if (Equals(_postSelectFunc, value)) return;
                _postSelectFunc = value;
                NotifyOfPropertyChange();
            }
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                if (_isEnabled == value) return;
                _isEnabled = value;
                // Style is derived from IsEnabled, so it is announced along with it.
                NotifyOfPropertyChange(nameof(Style));
                NotifyOfPropertyChange();
            }
        }

        public Style Style
        {
            get
            {
                // TryFindResource returns null for a missing key, which leaves the button without
                // this style.
                if (!IsEnabled)
                    return Application.Current.TryFindResource("LwButtonLeftAlignDisable") as Style;

                return Application.Current.TryFindResource("LwButtonLeftAlign") as Style;
            }
        }

        private string _title;
        private object _choice;
        private Func<object, Window> _initInnerOverlay;
        private Func<object, string> _choiceToStr;
        private Func<object, ValidationResult> _validationFunc;
        private Action<object> _postSelectFunc;
        private bool _isEnabled;

        public event PropertyChangedEventHandler PropertyChanged;

        public MultiParamOverlayData(string title, object choice, Func<object, Window> initInnerOverlay,
            Func<object, string> choiceToSt, Func<object, ValidationResult> validationFunc = null,
            Action<object> postSelectFunc = null)
        {
            Title = title;
            // Choice is assigned before ChoiceToStr. That is harmless here because no handler is
            // attached yet, so ChoiceString is not read during construction.
            Choice = choice;
            InitInnerOverlay = initInnerOverlay;
            ChoiceToStr = choiceToSt;
            ValidationFunc = validationFunc;
            PostSelectFunc = postSelectFunc;
            // _isEnabled starts false, so this assignment passes the equality check and enables
            // the row.
            IsEnabled = true;
        }

        protected void NotifyOfPropertyChange([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
