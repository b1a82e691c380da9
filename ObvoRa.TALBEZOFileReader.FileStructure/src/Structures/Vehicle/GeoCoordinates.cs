/*
 * Holds a latitude and a longitude as two Integer24 members, latitude first, at a fixed size.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class GeoCoordinates : ElementaryStaticStruct<GeoCoordinates.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            latitude,
            longitude
        }

        /// <summary>
        /// targetSizeOfStructure is ignored. The two Adds fix the field order, and swapping them
        /// would swap which value is read as latitude.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.latitude, new Integer24());
            Add(StructureContent.longitude, new Integer24());
        }

        /// <summary>
        /// Max and min both return DataStructureSize, so the size is fixed.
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


        /// <summary>
        /// The property names are capitalised while the enum keys are not; Latitude reads the
        /// latitude key.
        /// </summary>
        public Integer24 Latitude
        {
            get { return (Integer24)this[StructureContent.latitude]; }
        }

        public Integer24 Longitude
        {
            get { return (Integer24)this[StructureContent.longitude]; }
        }
    }
}
