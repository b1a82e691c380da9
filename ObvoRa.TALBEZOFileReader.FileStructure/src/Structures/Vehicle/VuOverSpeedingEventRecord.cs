/*
 * Fixed-size overspeeding event record of eight members, from the event type through the similar
 * events counter, each read back by a property that casts the stored member to its type. The
 * static base constructor calls CreateStructureMembers once, so every property finds its member,
 * and its minimum and maximum sizes both equal its DataStructureSize.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuOverSpeedingEventRecord : ElementaryStaticStruct<VuOverSpeedingEventRecord.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            EventType, EventRecordPurpose, EventBeginTime, EventEndTime, MaxSpeedValue, AverageSpeedValue, CardNumberDriverSlotBegin, SimilarEventsNumber
        }

        #region FileStruct Implementation
        /// <summary>
        /// The size argument is ignored because the layout is fixed; members are added in record
        /// order, and Clear lets a repeated call rebuild them instead of adding the same keys
        /// again.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.EventType, new EventFaultType());
            Add(StructureContent.EventRecordPurpose, new Integer8());
            Add(StructureContent.EventBeginTime, new TimeReal());
            Add(StructureContent.EventEndTime, new TimeReal());
            Add(StructureContent.MaxSpeedValue, new Integer8());
            Add(StructureContent.AverageSpeedValue, new Integer8());
            Add(StructureContent.CardNumberDriverSlotBegin, new FullCardNumber());
            Add(StructureContent.SimilarEventsNumber, new Integer8());
        }
        #endregion

        /// <summary>
        /// Each getter casts the member stored under its key; the casts hold because
        /// CreateStructureMembers stores exactly these types.
        /// </summary>
        public EventFaultType EventType
        {
            get { return (EventFaultType)this[StructureContent.EventType]; }
        }

        public Integer8 EventRecordPurpose
        {
            get { return (Integer8)this[StructureContent.EventRecordPurpose]; }
        }

        public TimeReal EventBeginTime
        {
            get { return (TimeReal)this[StructureContent.EventBeginTime]; }
        }

        public TimeReal EventEndTime
        {
            get { return (TimeReal)this[StructureContent.EventEndTime]; }
        }

        public Integer8 MaxSpeedValue
        {
            get { return (Integer8)this[StructureContent.MaxSpeedValue]; }
        }

        public Integer8 AverageSpeedValue
        {
            get { return (Integer8)this[StructureContent.AverageSpeedValue]; }
        }

        public FullCardNumber CardNumberDriverSlotBegin
        {
            get { return (FullCardNumber)this[StructureContent.CardNumberDriverSlotBegin]; }
        }

        public Integer8 SimilarEventsNumber
        {
            get { return (Integer8)this[StructureContent.SimilarEventsNumber]; }
        }
    }
}
