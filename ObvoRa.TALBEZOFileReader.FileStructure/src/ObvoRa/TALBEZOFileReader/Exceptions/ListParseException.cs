/*
 * Wraps a caught exception in ParseException. No message is passed to the base constructor, so
 * Message keeps its default text.
 */
namespace ObvoRa.TALBEZOFileReader.Exceptions
{
    using System;

    public class ListParseException : Exception
    {
        public Exception ParseException
        {
            get;
            private set;
        }

        public ListParseException(Exception parseException)
        {
            ParseException = parseException;
        }
    }
}
