/*
 * Declares an exception type with no members beyond those it inherits from Exception.
 */
namespace ObvoRa.DataAccess.Exceptions
{
    using System;

    public class UpdateConcurrencyException : Exception
    {
    }
}
