/*
 * Exception carrying the two-byte card status word, or 0 for a requested stop, with its message.
 */
using System;

namespace ObvoRa.SCReader.Exceptions
{
    public class SmartCardProtocolException : Exception
    {
        public SmartCardProtocolException(string message, ushort errorCode)
            : base(message)
        {
            ErrorCode = errorCode;
        }
        public ushort ErrorCode { get; private set; }
    }
}
