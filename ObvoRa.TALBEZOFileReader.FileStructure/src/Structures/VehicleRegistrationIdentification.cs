/*
 * Identifies a vehicle registration as a nation code followed by a registration number, added in
 * that order. It counts as valid only when both parts are valid.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class VehicleRegistrationIdentification : Elementary.ElementaryStaticStruct<VehicleRegistrationIdentification.StructureContent, Interfaces.IElementaryData>
    {
        public enum StructureContent
        {
            vehicleRegistrationNation,
            vehicleRegistrationNumber
        } ;

        /// <summary>
        /// targetSizeOfStructure is ignored, and both members are always recreated.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.vehicleRegistrationNation,
                new DataTypes.NationNumeric() as Interfaces.IElementaryData);
            Add(StructureContent.vehicleRegistrationNumber,
                new VehicleRegistrationNumber() as Interfaces.IElementaryData);
        }

        public DataTypes.NationNumeric vehicleRegistrationNation
            => ( this[StructureContent.vehicleRegistrationNation] as DataTypes.NationNumeric )!;

        public VehicleRegistrationNumber vehicleRegistrationNumber
            => (this[StructureContent.vehicleRegistrationNumber] as VehicleRegistrationNumber)!;

        /// <summary>
        /// Example: a valid nation with a number of 13 spaces and codePage 0 gives false, because
        /// the number part reports invalid.
        /// </summary>
        public bool IsValid
            => vehicleRegistrationNation.IsValid && vehicleRegistrationNumber.IsValid;
    }
}
