using System;
using System.Collections.Generic;

using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverViolation;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    /// <summary>
    /// Manages retrieving and saving of infringements and offences
    /// </summary>
    public interface IViolationStorage
    {
        /// <summary>
        /// Loads infringements by specified drivers
        /// </summary>
        /// <param name="drivers">List of drivers</param>
        /// <param name="startDate">Start date of the violation</param>
        /// <param name="endDate">End date of the violation</param>
        /// <returns>List of found violations</returns>
        IList<DriverViolation> LoadViolations(List<Driver> drivers, DateTime startDate, DateTime endDate);

        /// <summary>
        /// Saves specified violations
        /// </summary>
        /// <param name="violations">Violations to be saved in a data base</param>
        void Save(IList<DriverViolation> violations);
    }
}
