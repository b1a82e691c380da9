/*
 * Message-only exception type that passes its text straight to Exception.
 */
using System;

namespace ObvoRa.DataModel.Exceptions.Trips
{
    public class InvalidAllowanceFactorException : Exception
    {
        public InvalidAllowanceFactorException(string message) : base(message)
        { }
    }
}
