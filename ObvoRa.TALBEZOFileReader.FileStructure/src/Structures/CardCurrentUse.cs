/*
 * Pairs the time a session was opened with the registration of the vehicle it was opened in. Both
 * are built as fixed members and exposed through typed properties keyed by the enum.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class CardCurrentUse : ElementaryStaticStruct<CardCurrentUse.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            sessionOpenTime,        // TimeReal
            sessionOpenVehicle      // VehicleRegistrationIdentification
        }

        /// <summary>
        /// The size argument is unused; the structure always has these two members in this order.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.sessionOpenTime, new TimeReal());
            Add(StructureContent.sessionOpenVehicle, new VehicleRegistrationIdentification());
        }

        public TimeReal sessionOpenTime => (TimeReal)this[StructureContent.sessionOpenTime];
        public VehicleRegistrationIdentification sessionOpenVehicle => (VehicleRegistrationIdentification)this[StructureContent.sessionOpenVehicle];
    }
}
