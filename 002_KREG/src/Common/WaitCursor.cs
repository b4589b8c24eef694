/*
 * Shows the wait cursor while an instance lives and puts back the previous override on Dispose, so
 * nested instances unwind in order.
 */
using System;
using System.Windows.Input;

namespace KREG.Common
{
    public class WaitCursor : IDisposable
    {
        private readonly Cursor previousCursor;

        public WaitCursor()
        {
            previousCursor = Mouse.OverrideCursor;

            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = previousCursor;
        }
    }
}
