using System;
using System.Collections.Generic;

namespace KREG.View.Overlays
{
    /// <summary>
    /// What ChoiceOverlay lists. Each choice is (shown text, info text, the chosen object); the
    /// current choice is found again by its object.
    /// </summary>
    public class ChoiceOverlayData
    {
        public string Header { get; }
        public List<Tuple<string, string, object>> Choices { get; }
        public Tuple<string, string, object> CurrentChoice { get; }

        /// <summary>
        /// Long texts are wrapped to the overlay's width instead of widening it.
        /// </summary>
        public bool ObjectIsLongText { get; }

        public ChoiceOverlayData(string header, List<Tuple<string, string, object>> choices,
            Tuple<string, string, object> currentChoice, bool objectIsLongText = false)
        {
            Header = header;
            Choices = choices;
            CurrentChoice = currentChoice;
            ObjectIsLongText = objectIsLongText;
        }
    }
}
