/*
 * Describes a fixed-size record that holds only the vehicle identification number, as an A5String
 * of length 17.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VehicleIdentificationNumberRecord : ElementaryStruct<VehicleIdentificationNumberRecord.StructureContent, IElementaryData>
    {
        public override int MaxPossibleDataStructureSize
        {
            get
            {
                // Minimum and maximum both return the current size, which marks the record as
                // fixed-length.
                return DataStructureSize;
            }
        }

        public override int MinPossibleDataStructureSize
        {
            get
            {
                return DataStructureSize;
            }
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            // The 17 matches the standard VIN length; changing it changes the size of the whole
            // record.
            Add(StructureContent.VehicleIdentificationNumber, new A5String(17));
        }

        public A5String VehicleIdentificationNumber
        {
            // This cast to A5String must match the member added in CreateStructureMembers.
            get { return (A5String)this[StructureContent.VehicleIdentificationNumber]; }
        }

        /// <summary>
        /// Zawartość rekordu numeru identyfikacyjnego pojazdu (VIN)
        /// </summary>
        public enum StructureContent
        {
            VehicleIdentificationNumber,
        }
    }
}
