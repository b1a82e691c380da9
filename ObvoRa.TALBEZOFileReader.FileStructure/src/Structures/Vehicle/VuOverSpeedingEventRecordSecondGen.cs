using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    /// <summary>
    /// VuOverSpeedingEventRecordSecondGen data struct (TREP 35).
    /// </summary>
    public class VuOverSpeedingEventRecordSecondGen : ElementaryStaticStruct<VuOverSpeedingEventRecordSecondGen.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Content of this struct.
        /// </summary>
        public enum StructureContent
        {
            /// <summary>
            /// The enum values double as dictionary keys. The Add order below, not these numbers,
            /// decides the byte layout.
            /// </summary>
            EventType = 0,
            EventRecordPurpose = 1,
            EventBeginTime = 2,
            EventEndTime = 3,
            MaxSpeedValue = 4,
            AverageSpeedValue = 5,
            CardNumberDriverSlotBegin = 6,
            SimilarEventsNumber = 7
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

            // These eight members are added in record order. Each one consumes its own fixed width
            // from the raw bytes, so inserting, removing or reordering an entry shifts every later
            // field.
            Add(StructureContent.EventType, new EventFaultType());
            // The purpose is kept as a raw Integer8. No enum mapping is applied here.
            Add(StructureContent.EventRecordPurpose, new Integer8());
            // The begin and end times are two separate TimeReal members. Begin must come first to
            // match the byte order.
            Add(StructureContent.EventBeginTime, new TimeReal());
            Add(StructureContent.EventEndTime, new TimeReal());
            // The maximum and average speeds are each a single Integer8. Values outside its range
            // cannot be represented in this record.
            Add(StructureContent.MaxSpeedValue, new Integer8());
            Add(StructureContent.AverageSpeedValue, new Integer8());
            // Only the driver slot card at event begin is stored for this record. There is no end
            // or co-driver slot card.
            Add(StructureContent.CardNumberDriverSlotBegin, new FullCardNumberAndGeneration());
            // The similar-events count is last. A parser that stops early leaves it unread.
            Add(StructureContent.SimilarEventsNumber, new Integer8());
        }
        /// <summary>
        /// StructureContent.EventType (EventFaultType).
        /// </summary>
        public EventFaultType EventType 
        { 
            get { return (EventFaultType)this[StructureContent.EventType]; }
        }
        /// <summary>
        /// StructureContent.EventRecordPurpose (Integer8).
        /// </summary>
        public Integer8 EventRecordPurpose
        {
            get { return (Integer8)this[StructureContent.EventRecordPurpose]; }
        }
        /// <summary>
        /// StructureContent.EventBeginTime (TimeReal).
        /// </summary>
        public TimeReal EventBeginTime
        {
            get { return (TimeReal)this[StructureContent.EventBeginTime]; }
        }
        /// <summary>
        /// StructureContent.EventEndTime (TimeReal).
        /// </summary>
        public TimeReal EventEndTime
        {
            get { return (TimeReal)this[StructureContent.EventEndTime]; }
        }
        /// <summary>
        /// StructureContent.MaxSpeedValue (Integer8).
        /// </summary>
        public Integer8 MaxSpeedValue
        {
            get { return (Integer8)this[StructureContent.MaxSpeedValue]; }
        }
        /// <summary>
        /// StructureContent.AverageSpeedValue (Integer8).
        /// </summary>
        public Integer8 AverageSpeedValue
        {
            get { return (Integer8)this[StructureContent.AverageSpeedValue]; }
        }
        /// <summary>
        /// StructureContent.CardNumberDriverSlotBegin (FullCardNumberAndGeneration).
        /// </summary>
        public FullCardNumberAndGeneration CardNumberDriverSlotBegin 
        {
            get { return (FullCardNumberAndGeneration)this[StructureContent.CardNumberDriverSlotBegin]; }
        }
        /// <summary>
        /// StructureContent.SimilarEventsNumber (Integer8).
        /// </summary>
        public Integer8 SimilarEventsNumber 
        {
            get { return (Integer8)this[StructureContent.SimilarEventsNumber]; }
        }
    }
}
