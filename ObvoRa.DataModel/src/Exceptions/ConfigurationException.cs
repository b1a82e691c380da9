/*
 * Message-only exception type that passes its text straight to Exception.
 */
using System;

namespace ObvoRa.DataModel.Exceptions
{
    public class ConfigurationException : Exception
    {
        public ConfigurationException(string message) : base(message)
        { }
    }
}
