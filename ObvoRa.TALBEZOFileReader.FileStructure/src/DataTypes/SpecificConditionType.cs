/*
 * Reads a single byte of specific condition type and gives an enum value and a display string for
 * it.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;


    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// Basic data type BYTE 
    /// Specific condition type
    /// </remarks>
    /// </summary>
    public class SpecificConditionType : IElementaryData
    {
        public enum ConditionType
        {
            RFU = 0,
            OutOfScopeBegin = 1,
            OutOfScopeEnd = 2,
            Ferry_Train_crossing = 3
        }
        private byte _conditionType;

        public int DataStructureSize
        {
            get { return 1; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            _conditionType = data[startPosition];
            return DataStructureSize;
        }

        public ConditionType Condition
        {
            get
            {
                // Only 1, 2 and 3 have their own meanings. The value 0 and every value from 4 to
                // 255 fall to RFU.
                if (_conditionType == 1)
                {
                    return ConditionType.OutOfScopeBegin;
                }
                else if (_conditionType == 2)
                {
                    return ConditionType.OutOfScopeEnd;
                }
                else if (_conditionType == 3)
                {
                    return ConditionType.Ferry_Train_crossing;
                }
                else
                {
                    return ConditionType.RFU;
                }
            }
        }


        public override string ToString()
        {
            // Maps each condition to its display text. For example, byte 3 gives "Ferry/Train
            // Crossing" and byte 7 gives "RFU".
            switch (Condition)
            {
                case ConditionType.OutOfScopeBegin:
                    return "Out of Scope - Begin";
                case ConditionType.OutOfScopeEnd:
                    return "Out of Scope - End";
                case ConditionType.Ferry_Train_crossing:
                    return "Ferry/Train Crossing";
                case ConditionType.RFU:
                // Condition returns only the four enum members, so the default label is reached
                // only together with RFU.
                default:
                    return "RFU";
            }
        }
    }
}
