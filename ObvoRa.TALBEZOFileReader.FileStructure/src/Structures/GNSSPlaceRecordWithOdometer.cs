using System;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    /// <summary>
    /// Fixed-layout position record with time, accuracy, coordinates and an odometer reading.
    /// </summary>
    public class GNSSPlaceRecordWithOdometer : ElementaryStaticStruct<GNSSPlaceRecordWithOdometer.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Both bounds equal the actual size because no member is variable.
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

            currentContent = StructureContent.gnssAccuracy;
            // Created as a single byte.
            this.Add(currentContent, new Integer8());

            currentContent = StructureContent.geoCoordinates;
            this.Add(currentContent, new GeoCoordinates());

            currentContent = StructureContent.vehicleOdometerValue;
            // Odometer value closes the record; its size sets where the next record begins.
            this.Add(currentContent, new OdometerShort());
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

        public Integer8 gnssAccuracy
        {
            get
            {
                return (Integer8)this[StructureContent.gnssAccuracy];
            }
        }

        public GeoCoordinates geoCoordinates
        {
            get
            {
                return (GeoCoordinates)this[StructureContent.geoCoordinates];
            }
        }

        public OdometerShort vehicleOdometerValue
        {
            get
            {
                return (OdometerShort)this[StructureContent.vehicleOdometerValue];
            }
        }

        #endregion

        #region enumeration

        /// <summary>
        /// Enum which contains all possible substructure and data elements for this file contruct
        /// </summary>
        public enum StructureContent
        {
            timeStamp, gnssAccuracy, geoCoordinates, vehicleOdometerValue
        }

        #endregion
    }
}
