namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    /// <summary>
    /// <remarks>
    /// Appendix 2: Data dictionary
    /// Basic data type BYTE [(1 byte)]
    /// Region numerics 
    /// </remarks>
    /// </summary>
    public class RegionNumeric : IElementaryData
    {
        private byte _regionNumericCode;

        public int DataStructureSize
        {
            get { return 1; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            _regionNumericCode = data[startPosition];
            return DataStructureSize;
        }

        public override string ToString()
        {
            return DecodeRegion(_regionNumericCode);
        }

        /// <summary>
        /// Encode a Region code into a Region Character
        /// </summary>
        /// <returns></returns>
        public static string DecodeRegion(byte regionCode)
        {
            // Only codes 0 to 17 have names. Any higher byte throws IndexOutOfRangeException.
            string[] numToStr = { "No information available", "Andalucia", "Aragon", "Asturias",
              "Cantabria", "Cataluna", "Castilla-Leon", "Castilla-La-Mancha",
              "Valencia", "Extremadura", "Galicia", "Baleares", "Canarias",
              "La Rioja", "Madrid", "Murcia", "Navarra", "Pais Vasco" };

            return numToStr[regionCode];
        }
    }
}
