using System;

namespace ObvoRa.DataModel.Models.Trimble
{
    /// <summary>
    /// One position report of a vehicle taken from Trimble; each *Specified flag tells whether the
    /// optional value next to it was sent.
    /// </summary>
    public class Trace
    {
        public int Id { get; set; }
        public int Heading { get; set; }
        public bool HeadingSpecified { get; set; }
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }
        public int Mileage { get; set; }
        public bool MileageSpecified { get; set; }
        public string Source { get; set; }
        public int Speed { get; set; }
        public bool SpeedSpecified { get; set; }
        public DateTime Time { get; set; }
        public string Type { get; set; }
    }
}
