/*
 * Decodes an octet string as ISO/IEC 8859 text, with the part number taken from the code page
 * value.
 */
using System;
using System.Text;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Helpers {
  public class ISOIEC8859Decoder {
    public static string DecodeStringISOIEC8859(OctetString stringToDecode, Integer8 codePage) {
      try {
        return Encoding.GetEncoding($"iso-8859-{codePage}").GetString(stringToDecode.GetBytes());
      } catch (ArgumentException) {
        return Encoding.GetEncoding("iso-8859-1").GetString(stringToDecode.GetBytes());
      }
    }
  }
}
