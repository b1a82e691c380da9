/*
 * Holds a fixed pair of members, a vehicle registration identification followed by a card
 * withdrawal time, which CreateStructureMembers adds in enum order and which typed properties read
 * back by casting the member stored under each key.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class PreviousVehicleInfo : ElementaryStaticStruct<PreviousVehicleInfo.StructureContent, IElementaryData>
    {
        public enum StructureContent { VehicleRegistrationIdentification, CardWithdrawalTime }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Reset first so that a repeated call does not add the two members a second time.
            Clear();

            Add(StructureContent.VehicleRegistrationIdentification, new VehicleRegistrationIdentification());
            Add(StructureContent.CardWithdrawalTime, new TimeReal());
        }

        public VehicleRegistrationIdentification VehicleRegistrationIdentification
        {
            get { return (VehicleRegistrationIdentification)this[StructureContent.VehicleRegistrationIdentification]; }
        }

        public TimeReal CardWithdrawalTime
        {
            get { return (TimeReal)this[StructureContent.CardWithdrawalTime]; }
        }
    }
}
