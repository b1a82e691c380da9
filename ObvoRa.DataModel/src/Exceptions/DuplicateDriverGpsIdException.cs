/*
 * Exception holding a driver's full name, set at construction and read back through GetDriver; no
 * message reaches Exception.
 */
using System;

namespace ObvoRa.DataModel.Exceptions
{
    public class DuplicateDriverGpsIdException : Exception
    {
        private readonly string _driverFullName;

        public DuplicateDriverGpsIdException(string driverFullName)
        {
            _driverFullName = driverFullName;
        }

        public string GetDriver()
        {
            return _driverFullName;
        }
    }
}
