/*
 * Exception raised by the DateTimeExtensions parsers, carrying a message and the rejected date
 * text in Date.
 */
using System;


namespace ObvoRa.DataModel.Containers.Gps
{
    public class DateFormatException : Exception
    {
        public string Date { get; set; }

        public DateFormatException(string message, string date) : base(message)
        {
            Date = date;
        }
    }
}
