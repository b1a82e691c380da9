/*
 * An exception that carries a registration number. No message is passed to the base, so the
 * message stays the default.
 */
using ObvoRa.Localization;
using System;

namespace ObvoRa.DataModel.Containers.Gps
{
    public class RegistrationNumberException : Exception
    {
        public string RegistrationNumber { get; set; }
        public RegistrationNumberException(string registrationNumber)
        {
            RegistrationNumber = registrationNumber;
        }
    }
}
