/*
 * Parameterless exception type with no message or data of its own.
 */
using System;

namespace ObvoRa.DataModel.Exceptions.Currency
{
    public class QuarterWgeExchangeRateMissingException : Exception
    {
        public QuarterWgeExchangeRateMissingException() { }
    }
}
