/*
 * Describes a GNSS place record extended with an authentication status and an odometer value:
 * timestamp, accuracy, coordinates, PositionAuthenticationStatus and OdometerShort, added in that
 * order. Both size bounds return DataStructureSize, so the record is fixed at its current size.
 * Each property fetches its member by StructureContent key and casts it to the type added in
 * CreateStructureMembers.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Files;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class GNSSPlaceRecordWithOdometerSecondVer : ElementaryStaticStruct<GNSSPlaceRecordWithOdometerSecondVer.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            timeStamp,
            gnssAccuracy,
            geoCoordinates,
            authenticationStatus,
            vehicleOdometerValue
        }

        /// <summary>
        /// The first three members have the same types and order as in GNSSPlaceRecord. The two
        /// extra fields come after the nested coordinates, so their place follows from the sizes of
        /// the members before them.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.timeStamp, new TimeReal());
            Add(StructureContent.gnssAccuracy, new Integer8());
            Add(StructureContent.geoCoordinates, new GeoCoordinates());
            Add(StructureContent.authenticationStatus, new PositionAuthenticationStatus());
            Add(StructureContent.vehicleOdometerValue, new OdometerShort());
        }

        /// <summary>
        /// Both bounds return DataStructureSize, so there is no slack for a longer or shorter
        /// record.
        /// </summary>
        public override int MaxPossibleDataStructureSize
        {
            get
            {
                return DataStructureSize;
            }
        }

        public override int MinPossibleDataStructureSize
        {
            get
            {
                return DataStructureSize;
            }
        }


        public TimeReal timeStamp
        {
            get { return (TimeReal)this[StructureContent.timeStamp]; }
        }

        public Integer8 gnssAccuracy
        {
            get { return (Integer8)this[StructureContent.gnssAccuracy]; }
        }

        public GeoCoordinates geoCoordinates
        {
            get { return (GeoCoordinates)this[StructureContent.geoCoordinates]; }
        }

        /// <summary>
        /// This cast must match the PositionAuthenticationStatus created above, or it throws
        /// InvalidCastException.
        /// </summary>
        public PositionAuthenticationStatus authenticationStatus
        {
            get { return (PositionAuthenticationStatus)this[StructureContent.authenticationStatus]; }
        }

        /// <summary>
        /// Casts to OdometerShort, the last member added.
        /// </summary>
        public OdometerShort vehicleOdometerValue
        {
            get { return (OdometerShort)this[StructureContent.vehicleOdometerValue]; }
        }
    }
}
