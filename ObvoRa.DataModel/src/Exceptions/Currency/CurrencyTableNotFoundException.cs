/*
 * Exception type with only a parameterless constructor, so it carries no message.
 */
using System;

namespace ObvoRa.DataModel.Exceptions.Currency
{
    public class CurrencyTableNotFoundException : Exception
    {
        public CurrencyTableNotFoundException() { }
    }
}
