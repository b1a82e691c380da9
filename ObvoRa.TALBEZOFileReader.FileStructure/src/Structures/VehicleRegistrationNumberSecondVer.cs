/*
 * Holds a vehicle registration as a nation code, a one-byte code page and a 13-byte number. Its
 * helpers decode the number to text and judge whether the record carries real data. Decoded and
 * IsValid both read the current member values.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Helpers;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using System;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class VehicleRegistrationNumberSecondVer : ElementaryStaticStruct<VehicleRegistrationNumberSecondVer.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Used both for the member created in CreateStructureMembers and for the all-space
        /// comparison value, so both have the same length.
        /// </summary>
        private const int _regNumbeLength = 13;
        public enum StructureContent
        {
            vehicleRegistrationNation,
            codePage,
            vehicleRegNumber
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.vehicleRegistrationNation, new NationNumeric());
            Add(StructureContent.codePage, new Integer8());
            Add(StructureContent.vehicleRegNumber, new OctetString(_regNumbeLength));
        }

        public NationNumeric vehicleRegistrationNation => (NationNumeric)this[StructureContent.vehicleRegistrationNation];
        public Integer8 codePage => (Integer8)this[StructureContent.codePage];
        public OctetString vehicleRegNumber => (OctetString)this[StructureContent.vehicleRegNumber];

        public string Decoded
        {
            get
            {
                // Any exception from decoding or trimming is caught and reported as an empty
                // string, so callers cannot tell a failed decode from an empty number.
                try
                {
                    string regNumberString = ISOIEC8859Decoder.DecodeStringISOIEC8859(vehicleRegNumber, codePage);
                    return TrimRegNumber(regNumberString);
                }
                catch
                {
                    return String.Empty;
                }
            }
        }

        public bool IsValid
        {
            get
            {
                OctetString invalidRegNumber = GetInvalidRepresentationOfRegNumber();
                // A code page of 0 together with all 13 bytes set to spaces counts as empty.
                // Either a nonzero code page or any non-space byte makes the number valid, and the
                // nation must also be valid.
                bool RegNumberIsValid = !(codePage == 0 && vehicleRegNumber.Equals(invalidRegNumber));
                return RegNumberIsValid && vehicleRegistrationNation.IsValid;
            }
        }

        public string TrimRegNumber(string regNumberToTrim)
        {
            return regNumberToTrim.Trim().Trim('\0');
        }

        /// <summary>
        /// Builds a fresh 13-byte octet string filled with space characters, parsed from offset 0,
        /// for comparison in IsValid.
        /// </summary>
        private OctetString GetInvalidRepresentationOfRegNumber()
        {
            OctetString octetString = new OctetString(_regNumbeLength);
            byte[] newData = new byte[_regNumbeLength];
            for (int i = 0; i < newData.Length; i++)
            {
                newData[i] = (byte)' ';
            }
            octetString.Parse(ref newData, 0);
            return octetString;
        }
    }
}
