using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// VuPowerSupplyInterruption data struct (TREP 42).
    /// </summary>
    public class VuPowerSupplyInterruption : ElementaryStaticStruct<VuPowerSupplyInterruption.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Content of this struct.
        /// </summary>
        public enum StructureContent
        {
            /// <summary>
            /// The trailing comma after the last value is harmless. The enum order mirrors the Add
            /// order below.
            /// </summary>
            EventType = 0,
            EventRecordPurpose = 1,
            EventBeginTime = 2,
            EventEndTime = 3,
            CardNumberAndGenDriverSlotBegin = 4,
            CardNumberAndGenDriverSlotEnd = 5,
            CardNumberAndGenCodriverSlotBegin = 6,
            CardNumberAndGenCodriverSlotEnd = 7,
            SimilarEventsNumber = 8,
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

            // The event type and purpose are read as one-byte OctetStrings rather than typed
            // values. Callers get raw bytes and must interpret them themselves.
            Add(StructureContent.EventType, new OctetString(1));
            Add(StructureContent.EventRecordPurpose, new OctetString(1));
            // The begin time comes before the end time, as in the other event records.
            Add(StructureContent.EventBeginTime, new TimeReal());
            Add(StructureContent.EventEndTime, new TimeReal());
            // Four card numbers follow in fixed order: driver begin, driver end, co-driver begin,
            // co-driver end. Each is the full FullCardNumberAndGeneration width, whether or not a
            // card was inserted.
            Add(StructureContent.CardNumberAndGenDriverSlotBegin, new FullCardNumberAndGeneration());
            Add(StructureContent.CardNumberAndGenDriverSlotEnd, new FullCardNumberAndGeneration());
            Add(StructureContent.CardNumberAndGenCodriverSlotBegin, new FullCardNumberAndGeneration());
            Add(StructureContent.CardNumberAndGenCodriverSlotEnd, new FullCardNumberAndGeneration());
            // The count of similar events closes the record.
            Add(StructureContent.SimilarEventsNumber, new Integer8());
        }
        /// <summary>
        /// StructureContent.EventType.
        /// </summary>
        public OctetString EventType
        {
            // The getter returns the one-byte OctetString added above. The byte is not decoded
            // here.
            get { return (OctetString)this[StructureContent.EventType]; }
        }
        /// <summary>
        /// StructureContent.EventRecordPurpose.
        /// </summary>
        public OctetString EventRecordPurpose
        {
            get { return (OctetString)this[StructureContent.EventRecordPurpose]; }
        }
        /// <summary>
        /// StructureContent.EventBeginTime.
        /// </summary>
        public TimeReal EventBeginTime
        {
            get { return (TimeReal)this[StructureContent.EventBeginTime]; }
        }
        /// <summary>
        /// StructureContent.EventEndTime.
        /// </summary>
        public TimeReal EventEndTime
        {
            get { return (TimeReal)this[StructureContent.EventEndTime]; }
        }
        /// <summary>
        /// StructureContent.CardNumberAndGenDriverSlotBegin.
        /// </summary>
        public FullCardNumberAndGeneration CardNumberAndGenDriverSlotBegin 
        {
            get { return (FullCardNumberAndGeneration)this[StructureContent.CardNumberAndGenDriverSlotBegin]; }
        }
        /// <summary>
        /// StructureContent.CardNumberAndGenDriverSlotEnd.
        /// </summary>
        public FullCardNumberAndGeneration CardNumberAndGenDriverSlotEnd
        {
            get { return (FullCardNumberAndGeneration)this[StructureContent.CardNumberAndGenDriverSlotEnd]; }
        }
        /// <summary>
        /// StructureContent.CardNumberAndGenCodriverSlotBegin.
        /// </summary>
        public FullCardNumberAndGeneration CardNumberAndGenCodriverSlotBegin
        {
            get { return (FullCardNumberAndGeneration)this[StructureContent.CardNumberAndGenCodriverSlotBegin]; }
        }
        /// <summary>
        /// StructureContent.CardNumberAndGenCodriverSlotEnd.
        /// </summary>
        public FullCardNumberAndGeneration CardNumberAndGenCodriverSlotEnd
        {
            get { return (FullCardNumberAndGeneration)this[StructureContent.CardNumberAndGenCodriverSlotEnd]; }
        }
        /// <summary>
        /// StructureContent.SimilarEventsNumber.
        /// </summary>
        public Integer8 SimilarEventsNumber
        {
            get { return (Integer8)this[StructureContent.SimilarEventsNumber]; }
        }
    }
}
