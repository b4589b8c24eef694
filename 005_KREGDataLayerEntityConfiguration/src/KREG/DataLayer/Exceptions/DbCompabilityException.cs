/*
 * Exception that carries only a message, for database compatibility errors.
 */
using System;

namespace KREG.DataLayer.Exceptions
{
    public class DbCompabilityException : Exception
    {
        public DbCompabilityException(string message)
            : base(message) {}
    }
}
