using System;
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    /// <summary>
    /// Driver card block made of a fixed pointer field followed by a variable-length list of
    /// vehicle unit records sized from the target size.
    /// </summary>
    public class CardVehicleUnitsUsed : ElementaryDynamicStruct<CardVehicleUnitsUsed.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Setup static
        /// </summary>
        public CardVehicleUnitsUsed()
            : base(0)
        {
            // Because the first part of the collection will always be static we can create the structure members
            this.CreateStructureMembers(0);
        }

        /// <summary>
        /// Returns the maximum possible data structure size
        /// </summary>
        public override int MaxPossibleDataStructureSize
        {
            get
            {
                // Uses an empty list instance so the bound reflects only the list type's limits
                // plus the fixed pointer bytes.
                return StaticPartDataStructureSize + new CardVehicleUnitRecordList(0).MaxPossibleDataStructureSize;
            }
        }

        /// <summary>
        /// Returns the minmum possible data structure size
        /// </summary>
        public override int MinPossibleDataStructureSize
        {
            get
            {
                return StaticPartDataStructureSize + new CardVehicleUnitRecordList(0).MinPossibleDataStructureSize;
            }
        }


        /// <summary>
        /// Will create all structure members with all defined method parameters
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Remove all elements
            this.Clear();

            StructureContent currentContent = StructureContent.vehicleUnitPointerNewestRecord;
            this.Add(currentContent, new Integer16());

            // Zero, as passed by the constructor, leaves only the pointer so the fixed size can be
            // measured before parsing.
            if (targetSizeOfStructure > 0)
            {
                // Only the pointer is present at this point; a 50-byte target with a 2-byte
                // pointer leaves 48 bytes for the records.
                int cardVehicleUnitsUsedRecordsByteSize = targetSizeOfStructure - this.StaticPartDataStructureSize;
                currentContent = StructureContent.cardVehicleUnitsConditionRecords;
                this.Add(currentContent, new CardVehicleUnitRecordList(cardVehicleUnitsUsedRecordsByteSize));
            }


            // Set the target Size for the Collection in the Footer
            this._expectedCollectionSizeInByte = targetSizeOfStructure;
        }

        #region Substructure Properties

        public Integer16 vehicleUnitPointerNewestRecord
        {
            get
            {
                return (Integer16)this[StructureContent.vehicleUnitPointerNewestRecord];
            }
        }

        public CardVehicleUnitRecordList cardVehicleUnitsConditionRecords
        {
            get
            {
                return (CardVehicleUnitRecordList)this[StructureContent.cardVehicleUnitsConditionRecords];
            }
        }

        #endregion

        #region Helper Properties

        /// <summary>
        /// Returns the size of the static part of the structure
        /// </summary>
        protected int StaticPartDataStructureSize
        {
            get
            {
                int returnValue = 0;

                // Skips the record list by exact type so the result is the fixed part whether or
                // not the list exists.
                foreach (KeyValuePair<StructureContent, IElementaryData> currentContent in this)
                {
                    if (currentContent.Value.GetType() != typeof(CardVehicleUnitRecordList))
                    {
                        returnValue += currentContent.Value.DataStructureSize;
                    }
                }

                return returnValue;
            }
        }

        #endregion

        /// <summary>
        /// Enum which contains all possible substructure and data elements for this file contruct
        /// </summary>
        public enum StructureContent
        {
            /// <summary>
            /// see .17.1.b, ANNEX 1C, tachograph card Elementary files, begins with a first static part and the rest is dynamic
            /// </summary>
            vehicleUnitPointerNewestRecord, cardVehicleUnitsConditionRecords,
        }
    }
}
