/*
 * Builds separator-delimited text from a header row plus either objects read by reflection or
 * prepared string rows, ending every row with a line break. The first two overloads put a
 * separator after every value, including the last, while the header and the third overload's rows
 * put separators only between values.
 */
#region

using System.Collections.Generic;
using System.Reflection;
using System.Text;

#endregion

namespace ObvoRa.DataModel.Helpers
{
    public class CsvGenerator
    {
        public const string SEPARATOR = ";";

        /// <summary>
        /// Writes one row per object from the values of all its public properties, in the order
        /// GetProperties returns them; columns only supplies header text and is not matched to
        /// properties. A null list yields just the header, or an empty string when appendHeader is
        /// false.
        /// </summary>
        public static string Generate(string[] columns, List<object> values, bool appendHeader = true, string separator = SEPARATOR)
        {
            var result = new StringBuilder();

            if (appendHeader)
            {
                result.AppendLine(string.Join(separator, columns));
            }

            if (values != null)
            {
                foreach (var value in values)
                {
                    var valueProperties = value.GetType().GetProperties();
                    foreach (var valueProperty in valueProperties)
                    {
                        var valueField = valueProperty.GetValue(value, null);
                        // A null property value formats as nothing, leaving an empty field.
                        result.AppendFormat("{0}{1}", valueField, separator);
                    }

                    result.AppendLine();
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// The header is always written; a row of "a" and "b" becomes "a;b;".
        /// </summary>
        public static string Generate(string[] columns, List<List<string>> rows, string separator = SEPARATOR)
        {
            var result = new StringBuilder();

            result.AppendLine(string.Join(separator, columns));

            if (rows != null)
            {
                foreach (var row in rows)
                {
                    foreach (var valueField in row)
                    {
                        result.AppendFormat("{0}{1}", valueField, separator);
                    }

                    result.AppendLine();
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// No header is written; the isFirst flag puts the separator only between values, so "a"
        /// and "b" become "a;b" and an empty row becomes a blank line.
        /// </summary>
        public static string Generate(List<List<string>> rows, string separator = SEPARATOR)
        {
            var result = new StringBuilder();

            if (rows != null)
            {
                foreach (var row in rows)
                {
                    var isFirst = true;
                    foreach (var valueField in row)
                    {
                        if (isFirst)
                        {
                            result.AppendFormat("{0}", valueField);
                            isFirst = false;
                        }
                        else
                        {
                            result.AppendFormat("{0}{1}", separator, valueField);
                        }
                    }

                    result.AppendLine();
                }
            }

            return result.ToString();
        }
    }
}
