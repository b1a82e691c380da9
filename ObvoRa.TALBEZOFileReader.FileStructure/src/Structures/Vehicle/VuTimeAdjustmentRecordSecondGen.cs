using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// VuTimeAdjustmentRecordSecondGen data struct (TREP 25).
    /// </summary>
    public class VuTimeAdjustmentRecordSecondGen : ElementaryStaticStruct<VuTimeAdjustmentRecordSecondGen.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Content of this struct.
        /// </summary>
        public enum StructureContent
        {
            /// <summary>
            /// The order here matches the Add sequence: two times, then the workshop name, address
            /// and card.
            /// </summary>
            OldTimeValue = 0,
            NewTimeValue = 1,
            WorkshopName = 2,
            WorkshopAddress = 3,
            WorkshopCardNumber = 4
        }
        /// <summary>
        /// Add all members defined in StructureContent.
        /// </summary>
        /// <param name="targetSizeOfStructure">If not equal 0, the expected size of the structure to be generated.</param>
        /// <remarks>More elegant solution should be the overriding of the argumentless CreateStructureMembers with
        /// a call of CreateStructureMembers(0), but that cannot be done as the static part is lacking such a thing due
        /// to the complex creation. Solution would be the calling of StaticPart.CreateStructureMembers, which would make
        /// the StaticPart public.</remarks>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // First clear all members in case CreateStructureMembers is used does not have been set with correct
            // targetSizeOfStructure parameter
            this.Clear();

            // Both times come first and the workshop details follow. The record size is the sum of
            // all five fixed-width members.
            Add(StructureContent.OldTimeValue, new TimeReal());
            Add(StructureContent.NewTimeValue, new TimeReal());
            // The name and address are fixed-width text types. Their decoding is left to Name and
            // Address.
            Add(StructureContent.WorkshopName, new Name());
            Add(StructureContent.WorkshopAddress, new Address());
            // The workshop card is stored with its generation, using the same type as the driver
            // card numbers.
            Add(StructureContent.WorkshopCardNumber, new FullCardNumberAndGeneration());
        }
        /// <summary>
        /// StructureContent.OldTimeValue.
        /// </summary>
        public TimeReal OldTimeValue
        {
            get { return (TimeReal)this[StructureContent.OldTimeValue]; }
        }
        /// <summary>
        /// StructureContent.NewTimeValue.
        /// </summary>
        public TimeReal NewTimeValue
        {
            get { return (TimeReal)this[StructureContent.NewTimeValue]; }
        }
        /// <summary>
        /// StructureContent.WorkshopName.
        /// </summary>
        public Name WorkshopName
        {
            get { return (Name)this[StructureContent.WorkshopName]; }
        }
        /// <summary>
        /// StructureContent.WorkshopAddress.
        /// </summary>
        public Address WorkshopAddress
        {
            get { return (Address)this[StructureContent.WorkshopAddress]; }
        }
        /// <summary>
        /// StructureContent.WorkshopCardNumber.
        /// </summary>
        public FullCardNumberAndGeneration WorkshopCardNumber
        {
            get { return (FullCardNumberAndGeneration)this[StructureContent.WorkshopCardNumber]; }
        }
    }
}
