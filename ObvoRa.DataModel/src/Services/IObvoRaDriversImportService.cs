/*
 * Imports drivers from a file and passes progress strings to a callback; the interface also holds
 * two driver counts that any caller can set.
 */
using System;

namespace ObvoRa.DataModel.Services
{
    public interface IObvoRaDriversImportService
    {
        int ImportedDrivers { get; set; }

        int DriversInFile { get; set; }

        void ImportDriversFromFile(string file, Action<string> progressAction);
    }
}
