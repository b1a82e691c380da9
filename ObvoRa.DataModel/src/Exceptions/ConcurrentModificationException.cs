/*
 * Message-only exception type that adds no fields or behaviour beyond Exception.
 */
using System;

namespace ObvoRa.DataModel.Exceptions
{
    public class ConcurrentModificationException : Exception
    {
        public ConcurrentModificationException(string message): base (message)
        {
        }
    }
}
