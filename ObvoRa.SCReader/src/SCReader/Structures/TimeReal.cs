using System;

namespace SCReader.Structures
{
    public class TimeReal
    {
        public DateTime value;

        // constructor
        public TimeReal(int seconds)
        {
            // normalne sekundy od epocy unix 1970 do gg:mm:ss dd.mm.yyyy UTC
            value = new DateTime(1970, 1, 1);

            // dodajemy sekundy
            value = value.AddSeconds(seconds);
        }
        public override string ToString()
        {
            return value.ToString();
        }

        /// <summary>
        /// Converts to seconds since 1970-01-01, four bytes with the most significant first.
        /// </summary>
        public static byte[] GetTimeReal(DateTime dt)
        {
            // musi zwrocic ilosc sekund od epoki unix
            TimeSpan dif = dt.Subtract(new DateTime(1970, 1, 1));

            int s = (int)dif.TotalSeconds;

            // Example: 86400 seconds (one day) gives 00 01 51 80.
            return new byte[4] { (byte)((s & 0xFF000000) >> 24), (byte)((s & 0x00FF0000) >> 16), (byte)((s & 0x0000FF00) >> 8), (byte)(s & 0xFF) };
        }
    }
}
