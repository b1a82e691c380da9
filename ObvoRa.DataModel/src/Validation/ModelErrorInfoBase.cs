using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;

namespace ObvoRa.DataModel.Validation
{
    /// <summary>
    ///     Model with data for errorinfo.
    /// </summary>
    public class ModelErrorInfoBase : PropertyChangedBase, IDataErrorInfo
    {
        /// <summary>
        /// Holds one message per property; a later error for the same property replaces the earlier
        /// one.
        /// </summary>
        private readonly Dictionary<string, string> _errorsForColumn;

        /// <summary>
        ///     Constructor of model with dictonary. Keys are propertynames and values are error messages.
        /// </summary>
        protected ModelErrorInfoBase()
        {
            _errorsForColumn = new Dictionary<string, string>();
        }

        #region Properties

        /// <summary>
        ///     Indexer with errors for given property name.
        /// </summary>
        /// <param name="columnName">Property name.</param>
        /// <returns>String with error for given property.</returns>
        public string this[string columnName]
        {
            get
            {
                // Returns an empty string for a property with no error, which WPF reads as valid.
                if (!_errorsForColumn.ContainsKey(columnName))
                {
                    return string.Empty;
                }
                return _errorsForColumn[columnName];
            }
        }

        /// <summary>
        ///     Property for status if dictionary has errors.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                // True while any error is recorded, even one with an empty message.
                return _errorsForColumn.Any();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        ///     Add new error to dictionary.
        ///     Keys are propertynames and values are error messages.
        /// </summary>
        /// <param name="columnName">Property name, where error should accured.</param>
        /// <param name="error">Error message.</param>
        public void AddValidationError(string columnName, string error)
        {
            // The indexer assignment overwrites, so only the last error for a property is kept.
            _errorsForColumn[columnName] = error;
        }

        /// <summary>
        ///     Clear errors messages dictionary. All error messages are being erased here.
        /// </summary>
        public void ClearValidationErrors()
        {
            // No property change notice is raised here, so bound fields show the cleared state
            // only when they are re-validated.
            _errorsForColumn.Clear();
        }

        #endregion

        #region Not implemented methods

        /// <summary>
        ///     Property whitch are not implemented.
        /// </summary>
        public string Error
        {
            get
            {
                // Anything that reads Error gets an exception, so bindings must use the
                // per-property indexer only.
                throw new System.NotImplementedException();
            }
        }

        #endregion
    }
}
