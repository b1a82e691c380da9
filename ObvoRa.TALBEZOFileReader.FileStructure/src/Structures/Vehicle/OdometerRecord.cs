/*
 * Describes a fixed-size record that holds a single OdometerShort odometer value.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class OdometerRecord : ElementaryStruct<OdometerRecord.StructureContent, IElementaryData>
    {
        public override int MaxPossibleDataStructureSize
        {
            get
            {
                // Minimum and maximum both return the current size, so the record is treated as
                // fixed-length with no optional part.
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
            // Clearing first means repeated calls always leave exactly one member.
            Add(StructureContent.Odometer, new OdometerShort());
        }

        public OdometerShort Odometer
        {
            get { return (OdometerShort)this[StructureContent.Odometer]; }
        }

        /// <summary>
        /// Zwartość pojedynczego rekordu odczytu przebiegu pojazdu (wg GEVER2)
        /// </summary>
        public enum StructureContent
        {
            Odometer,
        }
    }
}
