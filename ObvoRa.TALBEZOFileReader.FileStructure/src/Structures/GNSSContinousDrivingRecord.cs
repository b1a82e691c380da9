using System;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    /// <summary>
    /// Fixed-size record: a timestamp followed by a place record that has its own timestamp and
    /// odometer value.
    /// </summary>
    public class GNSSContinousDrivingRecord : ElementaryStaticStruct<GNSSContinousDrivingRecord.StructureContent, IElementaryData>
    {
        #region overidden methods and Properties

        /// <summary>
        /// Will create all structure members with all defined method parameters
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Remove all elements
            this.Clear();

            StructureContent currentContent = StructureContent.timeStamp;
            this.Add(currentContent, new TimeReal());

            // Nested structure whose fields are read straight after the timestamp.
            currentContent = StructureContent.gnssPlaceRecord;
            this.Add(currentContent, new GNSSPlaceRecordWithOdometer());
        }
        #endregion

        #region Substructure Properties

        public TimeReal timeStamp
        {
            get
            {
                return (TimeReal)this[StructureContent.timeStamp];
            }
        }

        public GNSSPlaceRecordWithOdometer gnssPlaceRecord
        {
            get
            {
                return (GNSSPlaceRecordWithOdometer)this[StructureContent.gnssPlaceRecord];
            }
        }

        #endregion

        #region enumeration

        /// <summary>
        /// Enum which contains all possible substructure and data elements for this file contruct
        /// </summary>
        public enum StructureContent
        {
            timeStamp, gnssPlaceRecord,
        }

        #endregion
    }
}
