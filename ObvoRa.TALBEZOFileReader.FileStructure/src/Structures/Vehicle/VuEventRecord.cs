/*
 * Describes one fixed-layout VU event record with nine members: the event type, a purpose code,
 * begin and end times, four card numbers and a count of similar events. CreateStructureMembers
 * builds these under their enum keys. Each property casts the shared IElementaryData entry for its
 * key back to the concrete type created there.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    public class VuEventRecord : ElementaryStaticStruct<VuEventRecord.StructureContent, IElementaryData>
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clearing first means a repeated call rebuilds the member set from empty instead of
            // adding to an earlier one.
            this.Clear();
            this.Add(StructureContent.EventType, new EventFaultType());

            // The purpose is kept as a plain Integer8, so callers get the raw number rather than a
            // named value.
            this.Add(StructureContent.EventRecordPurpose, new Integer8());

            this.Add(StructureContent.EventBeginTime, new TimeReal());
            this.Add(StructureContent.EventEndTime, new TimeReal());
            // The four card numbers cover both slots at two moments: the driver and co-driver at
            // event begin, then the driver and co-driver at event end.
            this.Add(StructureContent.CardNumberDriverSlotBegin, new FullCardNumber());
            this.Add(StructureContent.CardNumberCodriverSlotBegin, new FullCardNumber());
            this.Add(StructureContent.CardNumberDriverSlotEnd, new FullCardNumber());
            this.Add(StructureContent.CardNumberCodriverSlotEnd, new FullCardNumber());
            this.Add(StructureContent.SimilarEventsNumber, new Integer8());
        }

        /// <summary>
        /// Each cast assumes the type added above for that key; changing a member type without its
        /// property leads to an InvalidCastException on read.
        /// </summary>
        public EventFaultType EventType { get { return (EventFaultType)this[StructureContent.EventType]; } }
        public Integer8 EventRecordPurpose { get { return (Integer8)this[StructureContent.EventRecordPurpose]; } }
        public TimeReal EventBeginTime { get { return (TimeReal)this[StructureContent.EventBeginTime]; } }
        public TimeReal EventEndTime { get { return (TimeReal)this[StructureContent.EventEndTime]; } }
        public FullCardNumber CardNumberDriverSlotBegin { get { return (FullCardNumber)this[StructureContent.CardNumberDriverSlotBegin]; } }
        public FullCardNumber CardNumberCodriverSlotBegin { get { return (FullCardNumber)this[StructureContent.CardNumberCodriverSlotBegin]; } }
        public FullCardNumber CardNumberDriverSlotEnd { get { return (FullCardNumber)this[StructureContent.CardNumberDriverSlotEnd]; } }
        public FullCardNumber CardNumberCodriverSlotEnd { get { return (FullCardNumber)this[StructureContent.CardNumberCodriverSlotEnd]; } }
        public Integer8 SimilarEventsNumber { get { return (Integer8)this[StructureContent.SimilarEventsNumber]; } }

        public enum StructureContent
        {
            EventType,
            EventRecordPurpose,
            EventBeginTime,
            EventEndTime,
            CardNumberDriverSlotBegin,
            CardNumberCodriverSlotBegin,
            CardNumberDriverSlotEnd,
            CardNumberCodriverSlotEnd,
            SimilarEventsNumber
        }
    }
}
