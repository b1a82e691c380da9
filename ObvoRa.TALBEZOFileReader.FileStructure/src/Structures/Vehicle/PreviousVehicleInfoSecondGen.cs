/*
 * Describes the second-generation previous-vehicle record: its registration identification, the
 * time the card was withdrawn and a one-byte generation value, held as three members in that
 * order.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class PreviousVehicleInfoSecondGen : ElementaryStaticStruct<PreviousVehicleInfoSecondGen.StructureContent, IElementaryData>
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clearing first means repeated calls rebuild exactly these three members.
            Clear();
            Add(StructureContent.VehicleRegistrationIdentification, new VehicleRegistrationIdentification());
            Add(StructureContent.CardWithdrawalTime, new TimeReal());
            // Generation is a single Integer8, and its range is not checked here.
            Add(StructureContent.Generation, new Integer8());
        }

        public VehicleRegistrationIdentification VehicleRegistrationIdentification
        {
            get { return (VehicleRegistrationIdentification)this[StructureContent.VehicleRegistrationIdentification]; }
        }

        public TimeReal CardWithdrawalTime
        {
            get { return (TimeReal)this[StructureContent.CardWithdrawalTime]; }
        }

        public Integer8 Generation
        {
            // This cast to Integer8 must match the type added in CreateStructureMembers.
            get { return (Integer8)this[StructureContent.Generation]; }
        }

        /// <summary>
        /// Zawartość rekordu poprzedni pojazd - 2 generacja
        /// </summary>
        public enum StructureContent
        {
            VehicleRegistrationIdentification, //1.A.C.246 A VehicleRegistrationIdentification
            CardWithdrawalTime, //1.A.C.247 A Timereal
            Generation //1.A.C.254 A Integer8
        }
    }
}
