using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Models;
using KREG.View.Register;
using KREG.View.UserControls.Interfaces;
using KREG.XAML.Enums;

namespace KREG.View.UserControls
{
    /// <summary>
    /// On-screen keyboard with one key per length class, from the start class upwards. A key
    /// registers one fish of its class; "Ange längd" registers a typed length and count.
    /// </summary>
    public partial class LkKeyboardControl : UserControl, ILkKeyboardControl
    {
        private const int NumberOfKeys = 100;
        private const string AngeLangdOchAntal = "Ange längdklass och antal";
        private readonly Dictionary<int, Button> Keys = new Dictionary<int, Button>();
        private Action<int, int> LkSelectedFunc;
        private Action ExitFunc;
        private AdwLangdstandard Langdstandard;

        public LkKeyboardControl()
        {
            InitializeComponent();
            BtnExit.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Rebuilds the keys minValue to minValue + 99. Each key calls lkSelectedFunc(class, 1); the
        /// Stäng key is shown only with an exitFunc.
        /// </summary>
        public void InitLkKeyControl(AdwLangdstandard langdstandard, Action<int, int> lkSelectedFunc, int minValue = 1, Action exitFunc = null)
        {
            LkSelectedFunc = lkSelectedFunc;
            ExitFunc = exitFunc;
            Langdstandard = langdstandard;
            BtnExit.Visibility = exitFunc == null ? Visibility.Collapsed : Visibility.Visible;
            TxtUnit.Text = langdstandard?.LgrstdEnhet;

            Keys.Clear();
            KeyGrid.Children.Clear();
            for (var lk = minValue; lk < minValue + NumberOfKeys; lk++)
            {
                var key = new Button { Content = lk.ToString(), Tag = lk };
                key.Click += BtnKey_OnClick;
                Keys.Add(lk, key);
                KeyGrid.Children.Add(key);
            }
            ResetAllButtonStyle();
        }

        /// <summary>
        /// A class without a key is ignored; style is an App resource key.
        /// </summary>
        public void SetButtonStyle(int buttonKey, string style)
        {
            if (Keys.TryGetValue(buttonKey, out var key))
                key.Style = TryFindResource(style) as Style;
        }

        public void ResetAllButtonStyle()
        {
            foreach (var lk in Keys.Keys)
                SetButtonStyle(lk, ButtonStyle.StandardButton.GetDisplayName());
        }

        private void BtnKey_OnClick(object sender, RoutedEventArgs e)
        {
            LkSelectedFunc?.Invoke((int)((Button)sender).Tag, 1);
        }

        /// <summary>
        /// Lengths outside the keys and counts above one; an aborted entry registers nothing.
        /// </summary>
        private void BtnAngeLangd_OnClick(object sender, RoutedEventArgs e)
        {
            var overlay = new NumericInputOverlayLangdklasser(AngeLangdOchAntal, null, Langdstandard, 0, 4, allowNegativeValues: false) { ShowInTaskbar = false };
            overlay.ShowDialog();
            if (overlay.GetLastAction() != OverlayLastAction.Ok || overlay.GetResult() == null) return;
            LkSelectedFunc?.Invoke((int)overlay.GetResult(), overlay.GetResultNumberOf() ?? 1);
        }

        private void BtnExit_OnClick(object sender, RoutedEventArgs e)
        {
            ExitFunc?.Invoke();
        }
    }
}
