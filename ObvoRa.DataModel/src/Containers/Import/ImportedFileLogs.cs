/*
 * Sorts the drivers and vehicles found in an imported file into existing, ignored and new lists,
 * which ImportedFile.ActualizeStatus counts.
 */
using System.Collections.Generic;

namespace ObvoRa.DataModel.Containers.Import
{
    public class ImportedFileLogs
    {
        /// <summary>
        /// Creates all six lists so counting never meets null. Setting one of them to null through
        /// its setter makes ActualizeStatus throw a NullReferenceException.
        /// </summary>
        public ImportedFileLogs()
        {
            ExistingDrivers = new List<ImportedFileDriverInfo>();
            IgnoredDrivers = new List<ImportedFileDriverInfo>();
            NewDrivers = new List<ImportedFileDriverInfo>();
            ExistingVehicles = new List<ImportedFileVehicleInfo>();
            IgnoredVehicles = new List<ImportedFileVehicleInfo>();
            NewVehicles = new List<ImportedFileVehicleInfo>();
        }

        public List<ImportedFileDriverInfo> ExistingDrivers { get; set; }
        public List<ImportedFileDriverInfo> IgnoredDrivers { get; set; }
        public List<ImportedFileDriverInfo> NewDrivers { get; set; }
        public List<ImportedFileVehicleInfo> ExistingVehicles { get; set; }
        public List<ImportedFileVehicleInfo> IgnoredVehicles { get; set; }
        public List<ImportedFileVehicleInfo> NewVehicles { get; set; }
        public string Logs { get; set; }
    }
}
