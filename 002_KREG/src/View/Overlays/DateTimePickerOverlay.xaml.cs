/*
 * Borderless modal dialog, centred on the main window, that lets the user pick a date, optionally
 * an hour and minute, and optionally a person, then reports the choice through GetResult and
 * GetLastAction. The calendar binds to Date, and buttons step Hours and Minuites. Each of those
 * setters raises PropertyChanged and then calls SetDateTimeValue, which rebuilds the DateTime
 * text. That text is the only value GetResult parses, so whatever wrote it last decides the
 * returned date. The window shades the main window from load until close.
 */
using GPSPrivobex.Extensions;
using KREG.Common.Enums;
using KREG.Models;
using KREG.Models.DTO;
using KREG.ViewModels;
using KREG.ViewModels.AdwParameterButtons;
using KREG.ViewModels.Common;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace KREG.View.Overlays
{
    public partial class DateTimePickerOverlay : Window, IOverlayGenericResult<DtoEditResaOverlayResult>, INotifyPropertyChanged
    {
        /// <summary>
        /// Backs Date. Only its date part is used when the text is built.
        /// </summary>
        private DateTime date;
        private int hours;
        private int minuites;
        /// <summary>
        /// Both the save and back buttons set this to Ok. Closing the window any other way leaves
        /// it at the enum's default value.
        /// </summary>
        private OverlayLastAction lastAction;

        /// <summary>
        /// Fixed at construction. SetDateTimeValue reads it to decide whether the hour and minute
        /// are appended.
        /// </summary>
        private readonly bool Showtime;

        private AdwPerson selectFaltansvarig;
        /// <summary>
        /// Holds the formatted text that GetResult parses. A null or empty value makes the result
        /// default(DateTime).
        /// </summary>
        private string dateTime;

        public event PropertyChangedEventHandler PropertyChanged;

        public AdwPerson SelectFaltansvarig
        {
            get => selectFaltansvarig;
            set
            {
                if (Equals(selectFaltansvarig, value)) return;
                selectFaltansvarig = value;
                OnPropertyChanged(nameof(SelectFaltansvarig));
            }
        }

        public string DateTime
        {
            get => dateTime;
            set
            {
                if (string.Equals(dateTime, value, StringComparison.Ordinal)) return;
                dateTime = value;
                OnPropertyChanged(nameof(DateTime));
            }
        }

        public DateTime Date
        {
            get => date;
            set
            {
                // The property named DateTime hides the type name inside this class, so the struct
                // is spelled System.DateTime here.
                if (System.DateTime.Equals(date, value)) return;
                date = value;
                OnPropertyChanged(nameof(Date));
                // Date, Hours and Minuites each rebuild the text right after notifying, so the
                // text never lags behind the three values.
                SetDateTimeValue();
            }
        }

        public int Hours
        {
            get => hours;
            set
            {
                if (hours == value) return;
                hours = value;
                OnPropertyChanged(nameof(Hours));
                SetDateTimeValue();
            }
        }

        public int Minuites
        {
            get => minuites;
            set
            {
                if (minuites == value) return;
                minuites = value;
                OnPropertyChanged(nameof(Minuites));
                SetDateTimeValue();
            }
        }

        /// <summary>
        /// Showtime must be stored before SetDefaultValue, because setting Date runs
        /// SetDateTimeValue, which reads it. A null adwPerson hides the person controls; otherwise
        /// it becomes the initial selection.
        /// </summary>
        public DateTimePickerOverlay(DateTime defaultValue = default(DateTime), bool showTime = true, AdwPerson adwPerson = null)
        {
            this.Owner = App.MainWindow;
            this.Loaded += new RoutedEventHandler(App.MainWindow.ShadeOn);
            this.Closed += new EventHandler(App.MainWindow.ShadeOff);
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            this.WindowStyle = WindowStyle.None;

            // Named elements such as OverlayGrid and DatePicker exist only after this call, so
            // every step that touches them comes after it.
            InitializeComponent();


            bool userCanBeSelected = adwPerson != null;

            this.Showtime = showTime;

            // Bindings inside the grid resolve against this window's own properties.
            OverlayGrid.DataContext = this;

            if (!this.Showtime)
            {
                HideTimeParts();
            }

            if (!userCanBeSelected)
            {
                HidePersonPart();
            }
            else
            {
                SelectFaltansvarig = adwPerson;
            }


            SetMaxAndMinDates();
            SetDefaultValue(defaultValue, this.Showtime);
        }

        public OverlayLastAction GetLastAction()
        {
            return lastAction;
        }

        /// <summary>
        /// Convert.ToDateTime parses the text with the current culture. A date-only text therefore
        /// yields midnight of that day.
        /// </summary>
        public DtoEditResaOverlayResult GetResult()
        {
            return new DtoEditResaOverlayResult
            {
                DateTime = string.IsNullOrEmpty(DateTime) ? default(DateTime) : System.Convert.ToDateTime(DateTime),
                Faltansvarig = SelectFaltansvarig
            };
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void HideTimeParts()
        {
            TextTitle.Text = "Välj Datum";
            TextNow.Text = "Idag";

            BorderHour.Visibility = Visibility.Collapsed;
            BorderMinuit.Visibility = Visibility.Collapsed;

            HourUp.Visibility = Visibility.Collapsed;
            HourDoubleUp.Visibility = Visibility.Collapsed;

            MinuiteUp.Visibility = Visibility.Collapsed;
            MinuiteDoubleUp.Visibility = Visibility.Collapsed;

            HourDown.Visibility = Visibility.Collapsed;
            HourDoubleDown.Visibility = Visibility.Collapsed;

            MinuiteDown.Visibility = Visibility.Collapsed;
            MinuiteDoubleDown.Visibility = Visibility.Collapsed;
        }

        private void HidePersonPart()
        {
            TxtFaltansvarig.Visibility = Visibility.Collapsed;
            BtnFaltansvarig.Visibility = Visibility.Collapsed;

            // Hidden, unlike Collapsed, keeps the border's layout space, so the rest of the grid
            // does not shift.
            BorderFaltansvarig.Visibility = Visibility.Hidden;
        }

        private void SetMaxAndMinDates()
        {
            // Bounds the calendar's displayed range between the two constructed dates.
            DatePicker.DisplayDateStart = new DateTime(1980, 1, 1);
            DatePicker.DisplayDateEnd = new DateTime(2100, 1, 1);
        }

        private void SetDefaultValue(DateTime defaultValue, bool showTime)
        {
            // With no default given, only Date is set to now. Hours and Minuites keep their
            // initial zero, so with time shown the text ends in 00:00.
            if (defaultValue == default(DateTime))
            {
                this.Date = System.DateTime.Now;
                return;
            }

            // Date, Hours and Minuites each rebuild the text on the way. The last line then
            // replaces it with the standard "g" or "d" format of the default.
            this.Date = defaultValue;
            this.Hours = GetHours(defaultValue);
            this.Minuites = GetMinuits(defaultValue);
            this.DateTime = showTime ? defaultValue.ToString("g") : defaultValue.ToString("d");
        }

        private static int GetMinuits(DateTime defaultValue)
        {
            // Passes the general short format through the Right extension with 2 and parses what
            // it returns as the minute.
            return Convert.ToInt32(defaultValue.ToString("g").Right(2));
        }

        private static int GetHours(DateTime defaultValue)
        {
            // Reads the two characters starting at index 11 of the general short format. In a
            // pattern shaped yyyy-MM-dd HH:mm that is the hour, e.g. a text ending in 14:07 yields
            // 14. The position follows the culture's pattern.
            return System.Convert.ToInt32(defaultValue.ToString("g").Substring(11, 2));
        }

        /// <summary>
        /// Appends the short date and, when Showtime is set, a space and zero-padded parts. For
        /// example, Hours 9 and Minuites 5 add " 09:05".
        /// </summary>
        private void SetDateTimeValue()
        {
            var sdate = new StringBuilder();
            sdate.Append(Date.ToShortDateString());
            if (Showtime)
            {
                sdate.Append(" ");
                sdate.Append(Hours.ToString().PadLeft(2, '0'));
                sdate.Append(":");
                sdate.Append(Minuites.ToString().PadLeft(2, '0'));
            }

            this.DateTime = sdate.ToString();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // DragMove lets the borderless window be moved while the left button is held.
            HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            DragMove();
        }

        private void Btn_BackButton_Click(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Clearing the text makes GetResult return default(DateTime), while the last action
            // still reads Ok.
            DateTime = null;
            lastAction = OverlayLastAction.Ok;
            Close();
        }

        private void HourUp_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // At 23 the click does nothing.
            if (Hours >= 0 && Hours < 23)
            {
                Hours++;
            }
        }

        private void HourDown_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // At 0 the click does nothing.
            if (Hours > 0 && Hours <= 23)
            {
                Hours--;
            }
        }

        private void MinuiteUp_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // At 59 the click does nothing.
            if (Minuites >= 0 && Minuites < 59)
            {
                Minuites++;
            }
        }

        private void MinuiteDown_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // At 0 the click does nothing.
            if (Minuites > 0 && Minuites <= 59)
            {
                Minuites--;
            }
        }

        private void Btn_SparaButton_Click(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            lastAction = OverlayLastAction.Ok;
            Close();
        }

        private void Btn_NuButton_Click(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            Date = System.DateTime.Now;
            Hours = GetHours(Date);
            Minuites = GetMinuits(Date);
            // Date now also carries the time of day, but only its date part reaches the text. The
            // hour and minute come from the parsed values, and this call rebuilds the text from
            // all three.
            SetDateTimeValue();
        }

        private void MinuiteDoubleDown_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Steps down only from 10 upward, so 15 becomes 5 and 9 stays 9.
            if (Minuites > 9 && Minuites <= 59)
            {
                Minuites = Minuites - 10;
            }
        }

        private void MinuiteDoubleUp_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Steps up only to 49, so 49 becomes 59 and 50 stays put.
            if (Minuites >= 0 && Minuites < 50)
            {
                Minuites = Minuites + 10;
            }
        }

        private void HourDoubleDown_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Only 10 and above step down, so 10 becomes 0 and 9 stays.
            if (Hours > 0 && Hours > 9)
            {
                Hours = Hours - 10;
            }
        }

        private void HourDoubleUp_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Only up to 13, so 13 becomes 23 and 14 stays.
            if (Hours >= 0 && Hours < 14)
            {
                Hours = Hours + 10;
            }
        }

        private void BtnFaltansvarig_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Passes the current person, the manager role and a display name to SelectUserByRole,
            // and stores whatever it returns as the new selection.
            this.SelectFaltansvarig = AdwpersonParameter.SelectUserByRole(SelectFaltansvarig, SessionRole.RoleManager, ChoiceOverlayNames.Faltansvarig.GetDisplayName());
        }
    }
}
