/*
 * Exception carrying the offending country text in Country, while the base message stays the
 * default one.
 */
using System;


namespace ObvoRa.DataModel.Containers.Gps
{
    public class CountryException : Exception
    {
        public string Country { get; set; }

        public CountryException(string country)
        {
            Country = country;
        }
    }
}
