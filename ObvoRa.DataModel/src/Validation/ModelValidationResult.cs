using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Validation
{
    /// <summary>
    ///     Model with data for bulk validation process.
    /// </summary>
    public class ModelValidationResult
    {
        /// <summary>
        /// Keyed by property name; adding a second error for the same property overwrites the
        /// first.
        /// </summary>
        private readonly Dictionary<string, string> _propertiesValidationError;

        /// <summary>
        ///     Constructor of validation result with empty validation errors dictionary.
        /// </summary>
        public ModelValidationResult()
        {
            _propertiesValidationError = new Dictionary<string, string>();
        }

        /// <summary>
        ///     Property for status if dictionary has errors.
        /// </summary>
        public bool HasErrors
        {
            get { return _propertiesValidationError.Count != 0; }
        }

        /// <summary>
        ///     Add error message for given property.
        /// </summary>
        /// <param name="propertyName">Property which has error.</param>
        /// <param name="error">Error message.</param>
        public void AddValidationError(string propertyName, string error)
        {
            _propertiesValidationError[propertyName] = error;
        }

        /// <summary>
        ///     Used to remove error message for given property.
        /// </summary>
        /// <param name="propertyName">Property which has error.</param>
        public void RemoveValidationError(string propertyName)
        {
            // Removing a property that has no error does nothing.
            if (_propertiesValidationError.ContainsKey(propertyName))
            {
                _propertiesValidationError.Remove(propertyName);
            }
        }

        /// <summary>
        ///     Used to get error message for given property.
        /// </summary>
        /// <param name="propertyName">Property which has error.</param>
        /// <returns>Error message for the property, else empty string.</returns>
        public string GetErrorForProperty(string propertyName)
        {
            return !_propertiesValidationError.ContainsKey(propertyName) ? string.Empty : _propertiesValidationError[propertyName];
        }

        /// <summary>
        ///    Used to get all error messages.
        /// </summary>
        /// <returns>List with all error messages.</returns>
        public List<string> GetErrorMessages ()
        {
            // A copy is returned in dictionary order, one message per property, so changes to the
            // list do not touch the stored errors.
            return _propertiesValidationError.Values.ToList();
        }
    }
}
