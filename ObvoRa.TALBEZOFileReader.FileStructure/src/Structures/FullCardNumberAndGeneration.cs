using System;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    /// <summary>
    /// Fixed-size card identification ending with a one-byte generation value.
    /// </summary>
    public class FullCardNumberAndGeneration : ElementaryStaticStruct<FullCardNumberAndGeneration.StructureContent, IElementaryData>
    {
        #region overidden methods and Properties

        /// <summary>
        /// Will create all structure members with all defined method parameters
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Remove all elements
            this.Clear();

            // Added in byte order; moving a member changes where every later field is read from.
            StructureContent currentContent = StructureContent.cardType;
            this.Add(currentContent, new EquipmentType());

            currentContent = StructureContent.cardIssuingMemberState;
            this.Add(currentContent, new NationNumeric());

            currentContent = StructureContent.cardNumber;
            this.Add(currentContent, new CardNumber());

            currentContent = StructureContent.generation;
            // Single byte appended after the card number.
            this.Add(currentContent, new Integer8());
        }

        #endregion


        #region Substructure Properties

        public EquipmentType cardType
        {
            get
            {
                return (EquipmentType)this[StructureContent.cardType];
            }
        }

        public NationNumeric cardIssuingMemberState
        {
            get
            {
                return (NationNumeric)this[StructureContent.cardIssuingMemberState];
            }
        }

        public CardNumber cardNumber
        {
            get
            {
                return (CardNumber)this[StructureContent.cardNumber];
            }
        }

        public Integer8 generation
        {
            get
            {
                return (Integer8)this[StructureContent.generation];
            }
        }

        #endregion

        #region enumeration

        /// <summary>
        /// Enum which contains all possible substructure and data elements for this file contruct
        /// </summary>
        public enum StructureContent
        {
            cardType, cardIssuingMemberState, cardNumber, generation,
        }

        #endregion
    }
}
