/*
 * Exception pairing a message with an integer driver result code, as thrown when SCardTransmit
 * fails.
 */
using System;

namespace SCReader.Exceptions
{
    public class SmartCardDriverException : Exception
    {
        public SmartCardDriverException(string message, int errorCode)
            : base(message)
        {
            ErrorCode = errorCode;
        }
        public int ErrorCode { get; private set; }
    }
}
