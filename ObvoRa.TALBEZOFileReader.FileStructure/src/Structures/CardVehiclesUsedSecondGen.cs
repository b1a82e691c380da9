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
    /// vehicle records whose byte count is only known once the target size is given.
    /// </summary>
    public class CardVehiclesUsedSecondGen : ElementaryDynamicStruct<CardVehiclesUsedSecondGen.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Setup static
        /// </summary>
        public CardVehiclesUsedSecondGen()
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
                // Built from a fresh empty list, so the bound depends only on the list type's
                // limits plus the fixed pointer bytes, never on parsed content.
                return StaticPartDataStructureSize + new CardVehicleRecordSecondGenList(0).MaxPossibleDataStructureSize;
            }
        }

        /// <summary>
        /// Returns the minmum possible data structure size
        /// </summary>
        public override int MinPossibleDataStructureSize
        {
            get
            {
                return StaticPartDataStructureSize + new CardVehicleRecordSecondGenList(0).MinPossibleDataStructureSize;
            }
        }


        /// <summary>
        /// Will create all structure members with all defined method parameters
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Remove all elements
            this.Clear();

            StructureContent currentContent = StructureContent.vehiclePointerNewestRecord;
            this.Add(currentContent, new Integer16());

            // A target size of zero, as used by the constructor, builds only the fixed part so its
            // size can be measured before any data is known.
            if (targetSizeOfStructure > 0)
            {
                // The pointer is already added, so the static size here is just that field; for a
                // target of 100 bytes and a 2-byte pointer the list gets 98 bytes.
                int cardVehiclesUsedRecordsByteSize = targetSizeOfStructure - this.StaticPartDataStructureSize;
                currentContent = StructureContent.cardVehicleRecords;
                this.Add(currentContent, new CardVehicleRecordSecondGenList(cardVehiclesUsedRecordsByteSize));
            }


            // Set the target Size for the Collection in the Footer
            this._expectedCollectionSizeInByte = targetSizeOfStructure;
        }

        #region Substructure Properties

        public Integer16 vehiclePointerNewestRecord
        {
            get
            {
                return (Integer16)this[StructureContent.vehiclePointerNewestRecord];
            }
        }

        public CardVehicleRecordSecondGenList cardVehicleRecords
        {
            get
            {
                return (CardVehicleRecordSecondGenList)this[StructureContent.cardVehicleRecords];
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
                // Sums every member except the record list, so it stays correct whether or not the
                // list has been created yet.
                int returnValue = 0;

                foreach (KeyValuePair<StructureContent, IElementaryData> currentContent in this)
                {
                    if (currentContent.Value.GetType() != typeof(CardVehicleRecordSecondGenList))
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
            vehiclePointerNewestRecord, cardVehicleRecords,
        }
    }
}
