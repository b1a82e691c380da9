/*
 * Reads the key number as the integer text of the first haspid element anywhere in the key-info
 * XML. It returns 0 when the input is empty, or when that element is absent or has empty text.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace ObvoRa.DataModel.License
{
    public static class KeyNumberParser
    {
        public static Int32 ToKeyNumber(this string keyInfo)
        {
            if (string.IsNullOrEmpty(keyInfo))
                return 0;

            XElement feature = XDocument.Parse(keyInfo).Descendants("haspid").ToList().FirstOrDefault();

            if (string.IsNullOrEmpty(feature?.Value))
                return 0;

            return Convert.ToInt32(feature.Value);
        }
    }
}
