/*
 * Holds one position sample: time, coordinates, type, source, and heading, mileage and speed each
 * paired with a Specified flag. PropertyEntity rows point back through TraceEntityId, and with no
 * equality override instances compare by reference.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A GPS trace point received from Trimble.
    /// </summary>
    public class TraceEntity : EntityDefaultFieldsWithCustomerId
    {
        public int TraceEntityId { get; set; }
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
