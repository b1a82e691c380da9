/*
 * Imports drivers from a file, notifying through a string callback and a finishing callback taking
 * a bool and two ints.
 */
using System;

namespace ObvoRa.DataModel.Integration
{
    public interface IFourTransDriversImportService
    {
        void ImportDriversFromFile(string file, Action<string> onDriverImportStarted,
            Action<bool, int, int> onDriverImportFinish);
    }
}
