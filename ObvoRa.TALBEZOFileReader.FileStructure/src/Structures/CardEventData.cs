/*
 * Wraps one collection of card event records as a fixed-layout structure, and defines a single
 * event record. CardEventData holds exactly one member, a CardEventRecords built with the size
 * handed to CreateStructureMembers, and reports that collection's size bounds as its own.
 * CardEventRecord lays out an event type, begin and end times and a vehicle registration, and
 * judges validity from the event type alone.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
// ReSharper disable once CheckNamespace

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class CardEventData : ElementaryStaticStruct<CardEventData.StructureContent, CardEventRecords>
    {
        public enum StructureContent
        {
            cardEventRecords
        }

        /// <summary>
        /// Computed once per type from an empty collection built with size 0; the wrapper adds no
        /// bytes of its own, so its bounds equal the collection's.
        /// </summary>
        private static readonly int _maxPossibleDataStructureSize = new CardEventRecords(0).MaxPossibleDataStructureSize;
        private static readonly int _minPossibleDataStructureSize = new CardEventRecords(0).MinPossibleDataStructureSize;

        public override int MaxPossibleDataStructureSize
        {
            get { return _maxPossibleDataStructureSize; }
        }

        public override int MinPossibleDataStructureSize
        {
            get { return _minPossibleDataStructureSize; }
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clearing first makes a repeated call rebuild the single member instead of adding to
            // the existing set.
            Clear();
            // The whole target size goes to the collection, since it is the only member.
            Add(StructureContent.cardEventRecords, new CardEventRecords(targetSizeOfStructure));
        }

        #region Properties

        public CardEventRecords cardEventRecords
        {
            // No cast is needed because the member type parameter is CardEventRecords itself.
            get { return this[StructureContent.cardEventRecords]; }
        }

        #endregion
    }

    /// <summary>
    /// Struktur ist in Parameterlänge definiert
    /// </summary>
    public class CardEventRecord : ElementaryStaticStruct<CardEventRecord.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            eventType,
            eventBeginTime,
            eventEndTime,
            eventVehicleRegistration,
        }

        public bool IsValid
        {
            // Times and registration play no part; a record with a valid type counts as valid
            // whatever they hold.
            get { return eventType.IsValid; }
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // The size argument is ignored: every record gets the same four members, added in the
            // order the enum lists them.
            Clear();
            Add(StructureContent.eventType, new EventFaultType());
            Add(StructureContent.eventBeginTime, new TimeReal());
            Add(StructureContent.eventEndTime, new TimeReal());
            Add(StructureContent.eventVehicleRegistration, new VehicleRegistrationIdentification());
        }

        #region Properties

        public EventFaultType eventType
        {
            get { return (EventFaultType) this[StructureContent.eventType]; }
        }

        public TimeReal eventBeginTime
        {
            get { return (TimeReal) this[StructureContent.eventBeginTime]; }
        }

        public TimeReal eventEndTime
        {
            get { return (TimeReal) this[StructureContent.eventEndTime]; }
        }

        public VehicleRegistrationIdentification eventVehicleRegistration
        {
            get { return (VehicleRegistrationIdentification) this[StructureContent.eventVehicleRegistration]; }
        }

        #endregion
    }
}
