/*
 * Holds one driver's log state for a period: name fields, active and pro flags, last change time
 * and an event. The plain auto-properties raise no change notifications.
 */
using Caliburn.Micro;
using ObvoRa.DataAccess.Entities;
using System;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class ActiveDriverLog : PropertyChangedBase, ICloneable
    {
        public Driver Driver { get; set; }
        public string DriverName { get; set; }
        public string DriverSurname { get; set; }
        public DateTime Period { get; set; }
        public DateTime? UtcModifiedAt { get; set; }
        public bool IsActive { get; set; }
        public bool IsPro { get; set; }
        public DriverLogEvent Event { get; set; }

        public object Clone()
        {
            // Shallow copy, so the Driver and Event objects stay shared with the original.
            return this.MemberwiseClone();
        }
    }
}
