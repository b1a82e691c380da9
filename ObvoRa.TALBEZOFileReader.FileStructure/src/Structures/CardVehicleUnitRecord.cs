using System;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    /// <summary>
    /// Contains information about one vehicle unit record
    /// </summary>
    public class CardVehicleUnitRecord : ElementaryStaticStruct<CardVehicleUnitRecord.StructureContent, IElementaryData>
    {
        #region Main Properties

        /// <summary>
        /// Returns if this record is valid or not
        /// </summary>
        public bool IsValid
        {
            // Validity rests on the timestamp alone; the other fields are not checked.
            get
            {
                return timeStamp.IsValid;
            }
        }

        #endregion

        #region overidden methods and Properties

        /// <summary>
        /// Will create all structure members with all defined method parameters
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Remove all elements
            this.Clear();

            // Members are added in on-card byte order; reordering them shifts every later field.
            StructureContent currentContent = StructureContent.timeStamp;
            this.Add(currentContent, new TimeReal());

            currentContent = StructureContent.manufacturerCode;
            this.Add(currentContent, new ManufacturerCode());

            currentContent = StructureContent.deviceId;
            this.Add(currentContent, new Integer8());

            currentContent = StructureContent.vuSoftwareVersion;
            // Fixed four-character field, so the record keeps a constant size.
            this.Add(currentContent, new A5String(4));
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


        public ManufacturerCode manufacturerCode
        {
            get
            {
                return (ManufacturerCode)this[StructureContent.manufacturerCode];
            }
        }

        public Integer8 deviceId
        {
            get
            {
                return (Integer8)this[StructureContent.deviceId];
            }
        }

        public A5String vuSoftwareVersion
        {
            get
            {
                return (A5String)this[StructureContent.vuSoftwareVersion];
            }
        }

        #endregion

        #region enumeration

        /// <summary>
        /// Enum which contains all possible substructure and data elements for this file contruct
        /// </summary>
        public enum StructureContent
        {
            timeStamp, manufacturerCode, deviceId, vuSoftwareVersion,
        }

        #endregion
    }
}
