/*
 * Describes a GNSS place record as a TimeReal timestamp, an Integer8 accuracy value and a nested
 * GeoCoordinates structure, in that order, with its size pinned to its current size.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class GNSSPlaceRecord : ElementaryStaticStruct<GNSSPlaceRecord.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            timeStamp,
            gnssAccuracy,
            geoCoordinates
        }

        /// <summary>
        /// The Add order is the field order. geoCoordinates is itself a structure with two members
        /// rather than a single value.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.timeStamp, new TimeReal());
            Add(StructureContent.gnssAccuracy, new Integer8());
            Add(StructureContent.geoCoordinates, new GeoCoordinates());
        }

        /// <summary>
        /// Max and min both return DataStructureSize, so the record accepts only its current size.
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

        /// <summary>
        /// Casts to Integer8, matching the member created in CreateStructureMembers.
        /// </summary>
        public Integer8 gnssAccuracy
        {
            get { return (Integer8)this[StructureContent.gnssAccuracy]; }
        }

        public GeoCoordinates geoCoordinates
        {
            get { return (GeoCoordinates)this[StructureContent.geoCoordinates]; }
        }
    }
}
