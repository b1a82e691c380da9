using System;

namespace ObvoRa.DataModel.Extensions
{
    public static class BooleanExtension
    {
        /// <summary>
        /// Convert boolean to true/false string
        /// If value is true converted to True in other case to False (not null value)
        /// </summary>
        /// <param name="value">Boolean value</param>
        /// <returns></returns>
        public static string ToCsvBooleanString(this bool value)
        {
            // The output is fixed and does not depend on the current culture.
            return value ? "True" : "False";
        }
    }

}
