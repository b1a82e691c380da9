/*
 * Describes one fixed-layout VU fault record with eight members: the fault type, a purpose code,
 * begin and end times, and the card numbers in the driver and co-driver slots at both begin and
 * end. Its members match VuEventRecord's except that there is no trailing similar-events count.
 * Each property casts the stored IElementaryData entry back to the type that
 * CreateStructureMembers created for its key.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    /// <summary>
    /// Implemented to Release 1 Eval. according DDD
    /// </summary>
    public class VuFaultRecord : ElementaryStaticStruct<VuFaultRecord.StructureContent, IElementaryData>
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clearing first makes each call start from an empty member set.
            this.Clear();
            this.Add(StructureContent.FaultType, new EventFaultType());

            // The purpose is stored as a raw Integer8 value.
            this.Add(StructureContent.FaultRecordPurpose, new Integer8());

            this.Add(StructureContent.FaultBeginTime, new TimeReal());
            this.Add(StructureContent.FaultEndTime, new TimeReal());
            // The driver and co-driver card numbers are taken at fault begin and then again at
            // fault end.
            this.Add(StructureContent.CardNumberDriverSlotBegin, new FullCardNumber());
            this.Add(StructureContent.CardNumberCodriverSlotBegin, new FullCardNumber());
            this.Add(StructureContent.CardNumberDriverSlotEnd, new FullCardNumber());
            this.Add(StructureContent.CardNumberCodriverSlotEnd, new FullCardNumber());
        }

        /// <summary>
        /// A cast fails with InvalidCastException if the type added for this key is changed without
        /// also changing the property.
        /// </summary>
        public EventFaultType FaultType { get { return (EventFaultType)this[StructureContent.FaultType]; } }

        public Integer8 FaultRecordPurpose { get { return (Integer8)this[StructureContent.FaultRecordPurpose]; } }
        public TimeReal FaultBeginTime { get { return (TimeReal)this[StructureContent.FaultBeginTime]; } }
        public TimeReal FaultEndTime { get { return (TimeReal)this[StructureContent.FaultEndTime]; } }
        public FullCardNumber CardNumberDriverSlotBegin { get { return (FullCardNumber)this[StructureContent.CardNumberDriverSlotBegin]; } }
        public FullCardNumber CardNumberCodriverSlotBegin { get { return (FullCardNumber)this[StructureContent.CardNumberCodriverSlotBegin]; } }
        public FullCardNumber CardNumberDriverSlotEnd { get { return (FullCardNumber)this[StructureContent.CardNumberDriverSlotEnd]; } }
        public FullCardNumber CardNumberCodriverSlotEnd { get { return (FullCardNumber)this[StructureContent.CardNumberCodriverSlotEnd]; } }

        public enum StructureContent
        {
            FaultType,
            FaultRecordPurpose,
            FaultBeginTime,
            FaultEndTime,
            CardNumberDriverSlotBegin,
            CardNumberCodriverSlotBegin,
            CardNumberDriverSlotEnd,
            CardNumberCodriverSlotEnd
        }
    }
}
