/*
 * Immutable holder for one driver's name, surname, card number, Transics identifier and optional
 * validity date, all set once through the constructor.
 */
using System;

namespace ObvoRa.TransicsDataCollectorService.Services
{
    internal class DriverInfo
    {
        public string Name { get; }
        public string Surname { get; }
        public string CardNumber { get; }
        public string TransicsId { get; }
        public DateTime? ValidityDate { get; }

        public DriverInfo(string name, string surname, string cardNumber, string transicsId, DateTime? validityDate)
        {
            Name   = name;
            Surname = surname;
            CardNumber = cardNumber;
            TransicsId = transicsId;
            ValidityDate = validityDate;
        }
    }
}
