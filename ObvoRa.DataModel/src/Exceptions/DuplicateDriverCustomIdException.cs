/*
 * Exception holding a driver's full name, given at construction and read back through GetDriver;
 * no message is passed to Exception.
 */
using System;

namespace ObvoRa.DataModel.Exceptions
{
    public class DuplicateDriverCustomIdException : Exception
    {
        private readonly string _driverFullName;

        public DuplicateDriverCustomIdException(string driverFullName)
        {
            _driverFullName = driverFullName;
        }

        public string GetDriver()
        {
            return _driverFullName;
        }
    }
}
