/*
 * One odometer reading with its date, type, and a flag marking it as a begin value.
 */
using System;
using ObvoRa.DataModel.Models.OdometerValues;

namespace ObvoRa.DataModel.Models.Activities
{
    public class OdometerValueDetails
    {
        public bool IsBeginValue { get; set; }
        public int Value { get; set; }
        public DateTime Date { get; set; }
        public OdometerValueType Type { get; set; }
    }
}
