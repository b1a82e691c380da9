namespace ObvoRa.DataModel.Models.CardReading
{
    /// <summary>
    /// CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320) over data added in parts; "123456789"
    /// gives 0xCBF43926.
    /// </summary>
    public class Crc32
    {
        private static readonly uint[] Table = CreateTable();

        /// <summary>
        /// The register starts at all ones and is inverted on read. AddData can be called for
        /// several parts in turn before reading, and the result matches a single call over the
        /// joined data.
        /// </summary>
        private uint _crc = 0xFFFFFFFF;

        public uint Crc32Value => ~_crc;

        public void AddData(byte[] data)
        {
            foreach (var b in data)
            {
                _crc = Table[(_crc ^ b) & 0xFF] ^ (_crc >> 8);
            }
        }

        private static uint[] CreateTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                var c = i;
                for (var k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                table[i] = c;
            }
            return table;
        }
    }
}
