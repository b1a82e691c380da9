using System;
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.Exceptions;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    /// <summary>
    /// Driver card block made of a fixed pointer field and a variable-length list of continuous
    /// driving records.
    /// </summary>
    public class GNSSContinousDriving : ElementaryDynamicStruct<GNSSContinousDriving.StructureContent, IElementaryData>
    {
        /// <summary>
        /// Setup static
        /// </summary>
        public GNSSContinousDriving()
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
                // Measured on an empty list so the bound does not depend on parsed data.
                return StaticPartDataStructureSize + new GNSSContinousDrivingList(0).MaxPossibleDataStructureSize;
            }
        }

        /// <summary>
        /// Returns the minmum possible data structure size
        /// </summary>
        public override int MinPossibleDataStructureSize
        {
            get
            {
                return StaticPartDataStructureSize + new GNSSContinousDrivingList(0).MinPossibleDataStructureSize;
            }
        }


        /// <summary>
        /// Will create all structure members with all defined method parameters
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Remove all elements
            this.Clear();

            StructureContent currentContent = StructureContent.gnssCDPointerNewestRecord;
            this.Add(currentContent, new Integer16());

            // Zero from the constructor builds only the fixed pointer so its size is known before
            // the real size is set.
            if (targetSizeOfStructure > 0)
            {
                // Bytes left for the list after the pointer; for a 2-byte pointer and a 200-byte
                // target this is 198.
                int gnssContinousDrivingRecordSize = targetSizeOfStructure - this.StaticPartDataStructureSize;
                currentContent = StructureContent.gnssContinousDrivingRecord;
                this.Add(currentContent, new GNSSContinousDrivingList(gnssContinousDrivingRecordSize));
            }

            // Set the target Size for the Collection in the Footer
            this._expectedCollectionSizeInByte = targetSizeOfStructure;
        }

        /// <summary>
        /// Will start the parsing
        /// </summary>
        public override int Parse(ref byte[] data, int startPosition)
        {
            // Any file parse failure, from the pointer or the list, is rethrown as a list parse
            // error with the original as its inner cause; other exception types pass through
            // unchanged.
            try
            {
                return base.Parse(ref data, startPosition);
            }
            // Change Exception type
            catch (FileParseException ex)
            {
                throw new ListParseException(ex);
            }
        }

        #region Substructure Properties

        /// <summary>
        /// Pointer to the newest continuous driving record, a two-byte integer.
        /// </summary>
        public Integer16 gnssCDPointerNewestRecord
        {
            get
            {
                return (Integer16)this[StructureContent.gnssCDPointerNewestRecord];
            }
        }

        public GNSSContinousDrivingList gnssContinousDrivingRecord
        {
            get
            {
                return (GNSSContinousDrivingList)this[StructureContent.gnssContinousDrivingRecord];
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

                foreach (KeyValuePair<StructureContent, IElementaryData> currentContent in this)
                {
                    if (currentContent.Value.GetType() != typeof(GNSSContinousDrivingList))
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
            gnssCDPointerNewestRecord, gnssContinousDrivingRecord,
        }
    }
}
