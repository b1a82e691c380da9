/*
 * Fixed-size time adjustment record: old and new TimeReal values, then the workshop name, address
 * and FullCardNumber. The members are created when the static base constructor calls
 * CreateStructureMembers and are exposed through casting getters. Its minimum and maximum sizes
 * both equal its DataStructureSize.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuTimeAdjustmentRecord : ElementaryStaticStruct<VuTimeAdjustmentRecord.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            OldTimeValue, NewTimeValue, WorkshopName, WorkshopAddress, WorkshopCardNumber
        }

        #region FileStruct Implementation
        /// <summary>
        /// Ignores the size argument; Clear comes first so a repeated call rebuilds the five
        /// members in the same order instead of re-adding keys.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.OldTimeValue, new TimeReal());
            Add(StructureContent.NewTimeValue, new TimeReal());
            Add(StructureContent.WorkshopName, new Name());
            Add(StructureContent.WorkshopAddress, new Address());
            Add(StructureContent.WorkshopCardNumber, new FullCardNumber());
        }
        #endregion

        /// <summary>
        /// Getters rely on CreateStructureMembers having run, which the static base constructor
        /// ensures; each cast matches the type added under its key.
        /// </summary>
        public TimeReal OldTimeValue
        {
            get { return (TimeReal)this[StructureContent.OldTimeValue]; }
        }

        public TimeReal NewTimeValue
        {
            get { return (TimeReal)this[StructureContent.NewTimeValue]; }
        }

        public Name WorkshopName
        {
            get { return (Name)this[StructureContent.WorkshopName]; }
        }

        public Address WorkshopAddress
        {
            get { return (Address)this[StructureContent.WorkshopAddress]; }
        }

        public FullCardNumber WorkshopCardNumber
        {
            get { return (FullCardNumber)this[StructureContent.WorkshopCardNumber]; }
        }
    }
}
