/*
 * Carries three Fagelinventering flags as event data. The constructor sets all three, and the
 * public setters let handlers change them afterwards.
 */
using System;

namespace KREG.Common.EventArgs
{
    public class FangsttypEventsArgs : System.EventArgs
    {
        public bool FagelinventeringSelected { get; set; }
        public bool FagelinventeringAdded { get; set; }
        public bool LastStateWasFagelinventering { get; set; }

        /// <summary>
        /// The arguments map one to one onto the properties, in the same order.
        /// </summary>
        public FangsttypEventsArgs(bool fagelinventeringSelected, bool fagelinventeringAdded, bool lastStateWasFagelinventering)
        {
            this.FagelinventeringSelected = fagelinventeringSelected;
            this.FagelinventeringAdded = fagelinventeringAdded;
            this.LastStateWasFagelinventering = lastStateWasFagelinventering;
        }
    }
}
