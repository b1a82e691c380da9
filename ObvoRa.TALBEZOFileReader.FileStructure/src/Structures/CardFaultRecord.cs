/*
 * Describes one card fault record as four fixed members: a fault type, a begin and an end time,
 * and a vehicle registration. The layout does not depend on the size argument, and validity is
 * taken from the fault type alone, so a record whose other fields are filled but whose type is
 * invalid still counts as invalid.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
// ReSharper disable once CheckNamespace

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    /// <summary>
    /// Struktur ist in Parameterlänge definiert
    /// </summary>
    public class CardFaultRecord : ElementaryStaticStruct<CardFaultRecord.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            faultType,
            faultBeginTime,
            faultEndTime,
            faultVehicleRegistration,
        }

        public bool IsValid
        {
            // Times and registration play no part here.
            get { return faultType.IsValid; }
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Cleared first so calling this again rebuilds rather than extends the member set; the
            // size argument is not used.
            Clear();
            Add(StructureContent.faultType, new EventFaultType());
            Add(StructureContent.faultBeginTime, new TimeReal());
            Add(StructureContent.faultEndTime, new TimeReal());
            Add(StructureContent.faultVehicleRegistration, new VehicleRegistrationIdentification());
        }

        #region Properties

        public EventFaultType faultType
        {
            get { return (EventFaultType) this[StructureContent.faultType]; }
        }

        public TimeReal faultBeginTime
        {
            get { return (TimeReal) this[StructureContent.faultBeginTime]; }
        }

        public TimeReal faultEndTime
        {
            get { return (TimeReal) this[StructureContent.faultEndTime]; }
        }

        public VehicleRegistrationIdentification faultVehicleRegistration
        {
            get { return (VehicleRegistrationIdentification) this[StructureContent.faultVehicleRegistration]; }
        }

        #endregion
    }
}
