/*
 * Edits a free-text comment of up to MaxLenght characters in a borderless modal window over the
 * shaded main window. The constructor loads the given comment into the rich text box and records
 * the text the box then holds. Save returns the box's text cut to MaxLenght, Delete empties the
 * box and returns its text, and Abort returns the recorded text. Callers read the result and the
 * last action through GetResult and GetLastAction after the window closes.
 */
using KREG.Common.Enums;
using KREG.ViewModels.Common;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using KREG.Common.Extensions;

namespace KREG.View.Overlays
{
    /// <summary>
    /// Interaction logic for CommentOverlay.xaml
    /// </summary>
    public partial class CommentOverlay : IOverlayGenericResult<string>, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as an empty string and is set only by the three buttons, each of which then
        /// closes the window.
        /// </summary>
        private string Result;
        private const int MaxLenght = 500;
        /// <summary>
        /// Read back from the box right after loading, so it holds the comment as the rich text box
        /// reports it rather than the raw string passed in.
        /// </summary>
        private readonly string InitialResultValue;
        private OverlayLastAction lastAction;

        public event PropertyChangedEventHandler PropertyChanged;

        public CommentOverlay(string comment)
        {
            Result = string.Empty;
            Owner = App.MainWindow;
            Loaded += App.MainWindow.ShadeOn;
            Closed += App.MainWindow.ShadeOff;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            InitializeComponent();
            // Loading must come after InitializeComponent, because RtbComment exists only then.
            LoadRichTextBox(comment);
            MainGrid.DataContext = this;
            WindowStyle = WindowStyle.None;
            RtbComment.SelectAll();
            InitialResultValue = RtbComment.Selection.Text;
        }

        public string GetResult()
        {
            return Result;
        }

        public OverlayLastAction GetLastAction()
        {
            return lastAction;
        }

        private void BtnDeleteComment_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RtbComment.SelectAll();
            RtbComment.Selection.Text = string.Empty;
            Result = RtbComment.Selection.Text;
            Close();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            HandleCursor.SetBusyState();
            base.OnMouseLeftButtonDown(e);
            DragMove();
        }

        /// <summary>
        /// Once the trimmed text passes MaxLenght, one character before the caret is removed. If
        /// the caret's run has nothing to delete, the caret steps back by growing offsets (-1, then
        /// -2, then -3, so 1, 3 and 6 positions in total) until a deletion succeeds or no position
        /// lies that far back.
        /// </summary>
        private void Rtb_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textRange = new TextRange(RtbComment.Document.ContentStart, RtbComment.Document.ContentEnd);
            // Because of the trim, leading and trailing whitespace isn't counted: 500 visible
            // characters pass, and a 501st triggers the deletion below.
            if (textRange.Text.Trim().Length <= MaxLenght)
                return;
            var ofsetCounter = 0;
            // DeleteTextInRun returns the number of characters it removed, so 0 means nothing was
            // deleted; a null caret makes the comparison false and ends the loop.
            while (RtbComment.CaretPosition?.DeleteTextInRun(-1) == 0)
            {
                var nextPosition = RtbComment.CaretPosition.GetPositionAtOffset(--ofsetCounter);
                if (nextPosition == null)
                    break;
                RtbComment.CaretPosition = nextPosition;
            }
        }
        
        private void BtnAvbryt_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            // Result still holds its initial empty string here, since every other button closes
            // the window; an empty initial comment therefore gives an empty result.
            if (!string.IsNullOrEmpty(InitialResultValue))
                Result = InitialResultValue;
            lastAction = OverlayLastAction.Abort;
            Close();
        }

        private void BtnSpara_OnClick(object sender, RoutedEventArgs e)
        {
            HandleCursor.SetBusyState();
            RtbComment.SelectAll();
            // The whole text is selected and cut by TakeFirstNCharacters to MaxLenght before it
            // becomes the result.
            Result = RtbComment.Selection.Text.TakeFirstNCharacters(MaxLenght);
            lastAction = OverlayLastAction.Save;
            Close();
        }

        private void LoadRichTextBox(string text)
        {
            // Selecting everything first makes the assignment replace any existing content instead
            // of inserting at the caret.
            RtbComment.SelectAll();
            RtbComment.Selection.Text = text;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
