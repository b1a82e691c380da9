/*
 * Reads a single byte and reports it as one of two additional speed types, with a German-labelled
 * text form.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    public class AdditionalSpeedType : IElementaryData
    {
        public enum SpeedType
        {
            Type1 = 1,
            Type2 = 2
        }
        
        private byte _intData;

        public int DataStructureSize
        {
            get { return 1; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            _intData = data[startPosition];
            
            return DataStructureSize;
        }
        
         public SpeedType Type
        {
            get
            {
                // Only the byte value 1 means Type1. The value 0, 2 and every other value fall to
                // Type2.
                if (_intData == 1) return SpeedType.Type1;

                return SpeedType.Type2;
            }
        }

        public override string ToString()
        {
            return Type == SpeedType.Type1 ? "Typ 1" : "Typ 2"; 
        }
    }
}
