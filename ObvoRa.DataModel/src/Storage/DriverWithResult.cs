/*
 * Pairs a driver, given by id and optionally as an object, with a typed result and date.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Storage
{
    public class DriverWithResult<T>
    {
        public int DriverId { get; set; }

        public Containers.Driver.Driver Driver { get; set; }

        public T Result { get; set; }

        public DateTime ResultDate { get; set; }
    }
}
