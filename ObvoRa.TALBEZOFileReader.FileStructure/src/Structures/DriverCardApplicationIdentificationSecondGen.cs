using System;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    /// <summary>
    /// Fixed-size header whose fields give counts and lengths used to size other card blocks.
    /// </summary>
    public class DriverCardApplicationIdentificationSecondGen : ElementaryStaticStruct<DriverCardApplicationIdentificationSecondGen.StructureContent, IElementaryData>
    {
        #region overidden methods and Properties

        /// <summary>
        /// Will create all structure members with all defined method parameters
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Remove all elements
            this.Clear();

            // Members are added in byte order; this order, not the enum order, decides the layout.
            StructureContent currentContent = StructureContent.typeOfTachographCardId;
            this.Add(currentContent, new EquipmentType());

            currentContent = StructureContent.cardStructureVersion;
            // Two raw bytes kept as an octet string rather than a number.
            this.Add(currentContent, new OctetString(2));

            currentContent = StructureContent.noOfEventsPerType;
            this.Add(currentContent, new Integer8());

            currentContent = StructureContent.noOfFaultsPerType;
            this.Add(currentContent, new Integer8());

            currentContent = StructureContent.activityStructureLength;
            this.Add(currentContent, new Integer16());

            // The record counts that follow are each two bytes; their order here must match the
            // card layout exactly.
            currentContent = StructureContent.noOfCardVehicleRecords;
            this.Add(currentContent, new Integer16());

            currentContent = StructureContent.noOfCardPlaceRecords;
            this.Add(currentContent, new Integer16());

            currentContent = StructureContent.noOfGNSSCDRecords;
            this.Add(currentContent, new Integer16());

            currentContent = StructureContent.noOfSpecificConditionsRecords;
            this.Add(currentContent, new Integer16());

            currentContent = StructureContent.noOfCardVehicleUnitRecords;
            this.Add(currentContent, new Integer16());
        }
        #endregion

        #region Substructure Properties

        public EquipmentType typeOfTachographCardId
        {
            get
            {
                return (EquipmentType)this[StructureContent.typeOfTachographCardId];
            }
        }

        public OctetString cardStructureVersion
        {
            get
            {
                return (OctetString)this[StructureContent.cardStructureVersion];
            }
        }

        public Integer8 noOfEventsPerType
        {
            get
            {
                return (Integer8)this[StructureContent.noOfEventsPerType];
            }
        }

        public Integer8 noOfFaultsPerType
        {
            get
            {
                return (Integer8)this[StructureContent.noOfFaultsPerType];
            }
        }

        public Integer16 activityStructureLength
        {
            get
            {
                return (Integer16)this[StructureContent.activityStructureLength];
            }
        }

        public Integer16 noOfCardVehicleRecords
        {
            get
            {
                return (Integer16)this[StructureContent.noOfCardVehicleRecords];
            }
        }

        public Integer16 noOfCardPlaceRecords
        {
            get
            {
                return (Integer16)this[StructureContent.noOfCardPlaceRecords];
            }
        }

        public Integer16 noOfGNSSCDRecords
        {
            get
            {
                return (Integer16)this[StructureContent.noOfGNSSCDRecords];
            }
        }

        public Integer16 noOfSpecificConditionsRecords
        {
            get
            {
                return (Integer16)this[StructureContent.noOfSpecificConditionsRecords];
            }
        }
        public Integer16 noOfCardVehicleUnitRecords
        {
            get
            {
                return (Integer16)this[StructureContent.noOfCardVehicleUnitRecords];
            }
        }
        #endregion

        #region enumeration

        /// <summary>
        /// Enum which contains all possible substructure and data elements for this file contruct
        /// </summary>
        public enum StructureContent
        {
            /// <summary>
            /// The enum lists the vehicle unit count before the GNSS and specific-conditions
            /// counts, unlike the add order; only the add order affects parsing.
            /// </summary>
            typeOfTachographCardId, cardStructureVersion, noOfEventsPerType, noOfFaultsPerType, activityStructureLength, noOfCardVehicleRecords, noOfCardPlaceRecords, noOfCardVehicleUnitRecords,
            noOfGNSSCDRecords, noOfSpecificConditionsRecords,
        }

        #endregion
    }
}
