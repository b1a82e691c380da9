/*
 * Describes the authenticated variant of the place record. It has the same six members as
 * PlaceRecordSecondGen, except that the last one is a GNSSPlaceAuthRecord. Members are added in
 * field order, and each property casts its member back to the type it was created with.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class PlaceRecordSecondGenSecondVer : ElementaryStaticStruct<PlaceRecordSecondGenSecondVer.StructureContent, IElementaryData>
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clearing first means repeated calls start again from an empty member set.
            Clear();
            Add(StructureContent.entryTime, new TimeReal());
            Add(StructureContent.entryTypeDailyWorkPeriod, new EntryTypeDailyWorkPeriod());

            //Dzienna pseudonimizowana pozycja prowadzącego pojazd
            Add(StructureContent.dailyWorkPeriodCountry, new NationNumeric());
            // Country and region are kept as two separate numeric members, not as one combined
            // value.
            Add(StructureContent.dailyWorkPeriodRegion, new RegionNumeric());
            Add(StructureContent.vehicleOdometerValue, new OdometerShort());
            // The getter for this member casts to GNSSPlaceAuthRecord, so it depends on this type;
            // GNSSPlaceRecord here would give PlaceRecordSecondGen's layout.
            Add(StructureContent.entryGNSSPlaceRecord, new GNSSPlaceAuthRecord());
        }

        public TimeReal entryTime
        {
            get { return (TimeReal)this[StructureContent.entryTime]; }
        }

        public EntryTypeDailyWorkPeriod entryTypeDailyWorkPeriod
        {
            get { return (EntryTypeDailyWorkPeriod)this[StructureContent.entryTypeDailyWorkPeriod]; }
        }

        public NationNumeric dailyWorkPeriodCountry
        {
            get { return (NationNumeric)this[StructureContent.dailyWorkPeriodCountry]; }
        }

        public RegionNumeric dailyWorkPeriodRegion
        {
            get { return (RegionNumeric)this[StructureContent.dailyWorkPeriodRegion]; }
        }

        public OdometerShort vehicleOdometerValue
        {
            get { return (OdometerShort)this[StructureContent.vehicleOdometerValue]; }
        }

        public GNSSPlaceAuthRecord entryGNSSPlaceRecord
        {
            // This is an explicit cast, so a member of any other type throws InvalidCastException
            // instead of returning null.
            get { return (GNSSPlaceAuthRecord)this[StructureContent.entryGNSSPlaceRecord]; }
        }

        /// <summary>
        /// Zawartość pojedynczego rekordu położenia przedsiębiorstwa/warsztatu z autentykacją
        /// </summary>
        public enum StructureContent
        {
            entryTime, /* 1.A.C.10 A TimeReal */
            entryTypeDailyWorkPeriod, /* 1.A.C.11 A EntryTypeDailyWorkPeriod */
            dailyWorkPeriodCountry, /* 1.A.C.12 A NationNumeric */
            dailyWorkPeriodRegion, /* 1.A.C.13 A RegionNumeric */
            vehicleOdometerValue, /* 1.A.C.14 A OdometerShort */
            /// <summary>
            /// This key keeps the same name as in the plain variant, but here it holds a
            /// GNSSPlaceAuthRecord.
            /// </summary>
            entryGNSSPlaceRecord, /* 1.A.C.238 A GNSSPlaceAuthRecord */
        }
    }
}
