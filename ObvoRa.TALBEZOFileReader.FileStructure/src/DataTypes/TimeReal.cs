/*
 * Reads a 4-byte big-endian count of seconds through Integer32 and turns it into a DateTime from
 * 1970-01-01. The values 0 and all-ones are treated as invalid.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using System;

    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// Basic data type E32 (E32 = n/a)
    /// INTEGER(0 to 2^32-1)
    /// or similar
    /// seconds since 00:00:00, 1st Jan 1970
    /// </remarks>
    /// </summary>
    public class TimeReal : IElementaryData
    {
        private Integer32 _timeReal = new Integer32();

        public static readonly DateTime BaseDateTime = new DateTime(1970, 1, 1);

        public bool IsValid
        {
            // Both comparisons use Integer32's implicit conversion to int. Bytes FF FF FF FF read
            // as -1, so both all-zero and all-ones input are invalid.
            get { return _timeReal != 0x0 && _timeReal != -1; }
        }

        public int DataStructureSize
        {
            get
            {
                return _timeReal.DataStructureSize;
            }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            return _timeReal.Parse(ref data, startPosition);
        }

        public DateTime RawDate
        {
            get
            {
                if (_timeReal.Value == -1)
                {
                    // All-ones input maps to DateTime.MaxValue, so ToString prints "9999-12-31
                    // 23:59:59".
                    return DateTime.MaxValue;
                }
                else
                {
                    // The cast to uint turns negative ints into large counts. For example, bytes
                    // 80 00 00 00 give 2147483648 seconds, which is 2038-01-19 03:14:08.
                    return BaseDateTime.AddSeconds((uint) (int) _timeReal);
                }
            }
        }

        public override string ToString()
        {
            return ToString("yyyy-MM-dd HH:mm:ss");
        }

        public string ToString(string dateTimeLikeFormat)
        {
            return RawDate.ToString(dateTimeLikeFormat);
        }

        public override bool Equals(object obj)
        {
            TimeReal target = obj as TimeReal;
            if (target == null)
                return false;
            // Compares the formatted default strings, so the two values are equal when they match
            // to the second.
            return ToString().Equals(target.ToString());
        }
    }
}
