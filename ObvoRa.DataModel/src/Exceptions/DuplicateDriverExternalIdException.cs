/*
 * Exception holding a driver's full name, given at construction and returned by GetDriver; its
 * base Exception receives no message text.
 */
using System;

namespace ObvoRa.DataModel.Exceptions
{
    public class DuplicateDriverExternalIdException : Exception
    {
        private readonly string _driverFullName;

        public DuplicateDriverExternalIdException(string driverFullName)
        {
            _driverFullName = driverFullName;
        }

        public string GetDriver()
        {
            return _driverFullName;
        }
    }
}
