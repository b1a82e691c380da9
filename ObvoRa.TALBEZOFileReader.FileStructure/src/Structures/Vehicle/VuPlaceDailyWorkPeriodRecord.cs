/*
 * Fixed-size record pairing a FullCardNumber with a PlaceRecord, both created when the static base
 * constructor calls CreateStructureMembers and read back through casting properties.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuPlaceDailyWorkPeriodRecord : ElementaryStaticStruct<VuPlaceDailyWorkPeriodRecord.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            FullCardNumber, PlaceRecord
        }

        #region FileStruct Implementation
        /// <summary>
        /// The size argument is ignored; the card number is added before the place record, and
        /// Clear keeps a repeated call from re-adding keys.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.FullCardNumber, new FullCardNumber());
            Add(StructureContent.PlaceRecord, new PlaceRecord());
        }
        #endregion

        public FullCardNumber FullCardNumber
        {
            get { return ((FullCardNumber)this[StructureContent.FullCardNumber]); }
        }

        public PlaceRecord PlaceRecord
        {
            get { return (PlaceRecord)this[StructureContent.PlaceRecord]; }
        }
    }
}
