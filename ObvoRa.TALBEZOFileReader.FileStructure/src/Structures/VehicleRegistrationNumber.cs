/*
 * Stores a registration number as a code page followed by a 13-octet string. Decoded turns the
 * octets into text through the ISO/IEC 8859 decoder and trims the result. IsValid reports false
 * only for a zero code page combined with an all-space number.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class VehicleRegistrationNumber: Elementary.ElementaryStaticStruct<VehicleRegistrationNumber.StructureContent, Interfaces.IElementaryData>
    {
        /// <summary>
        /// Fixed number of octets for the registration number. It is used both for the member and
        /// for the all-space comparison value.
        /// </summary>
        private const int _regNumbeLength = 13;

        public enum StructureContent
        {
            codePage,
            vehicleRegNumber
        } ;

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.codePage,
                new DataTypes.Integer8() as Interfaces.IElementaryData);
            Add(StructureContent.vehicleRegNumber,
                new DataTypes.OctetString(_regNumbeLength) as Interfaces.IElementaryData);
        }

        public DataTypes.Integer8 codePage => ( this[StructureContent.codePage] as DataTypes.Integer8 )!;

        public DataTypes.OctetString vehicleRegNumber
            => ( this[StructureContent.vehicleRegNumber] as DataTypes.OctetString )!;

        public string? Decoded
        {
            get
            {
                try
                {
                    // The codePage member selects how vehicleRegNumber's octets are turned into
                    // characters.
                    var regNumber = FileStructure.Helpers.ISOIEC8859Decoder.DecodeStringISOIEC8859(vehicleRegNumber, codePage);
                    return TrimRegNumber(regNumber);
                }
                catch
                {
                    // Any exception from decoding or trimming yields an empty string, so this
                    // getter never returns null despite its string? type.
                    return string.Empty;
                }
                
            }
        }

        /// <summary>
        /// Example: codePage 0 with 13 space octets is invalid. Any non-zero codePage is valid
        /// whatever the octets hold. The comparison relies on OctetString.Equals.
        /// </summary>
        public bool IsValid =>
            (codePage != 0) ||
            (!vehicleRegNumber.Equals(GetInvalidRepresentationOfRegNumber()));

        public string TrimRegNumber(string regNumberToTrim)
        {
            // Whitespace is trimmed before NUL characters, and '\0' is not whitespace. So "AB1\0\0
            // " becomes "AB1", but "AB1 \0\0" becomes "AB1 " with the space kept.
            return regNumberToTrim.Trim().Trim(new char[] { '\0' });
        }

        private DataTypes.OctetString GetInvalidRepresentationOfRegNumber()
        {
            // A fresh 13-octet string is built on every IsValid call.
            var octetString = new DataTypes.OctetString(_regNumbeLength);
            byte[] arrBytes = new byte[_regNumbeLength];
            for (var i = 0; i < arrBytes.Length; ++i)
            {
                arrBytes[i] = (byte)' ';
            }
            // Parse fills the new octet string from the 13 space bytes, giving the comparison
            // value used by IsValid.
            octetString.Parse(ref arrBytes);
            return octetString;
        }
    }
}
