/*
 * Describes a fixed-size record that wraps a single VuActivityChangeInfo value.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuActivityChangeInfoRecord : ElementaryStruct<VuActivityChangeInfoRecord.StructureContent, IElementaryData>
    {
        public override int MaxPossibleDataStructureSize
        {
            get
            {
                // Minimum and maximum both return the current size, so the record has no variable
                // part.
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

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            // Clearing first means repeated calls always leave exactly one member.
            Add(StructureContent.VuActivityChangeInfo, new VuActivityChangeInfo());
        }

        /// <summary>
        /// The property name drops the Vu prefix used by the enum key; both refer to the same
        /// single member.
        /// </summary>
        public VuActivityChangeInfo ActivityChangeInfo
        {
            get { return (VuActivityChangeInfo)this[StructureContent.VuActivityChangeInfo]; }
        }
        
        /// <summary>
        /// Zawartość pojedynczego rekordu odczytanych danych
        /// zdarzeń prowadzenia pojazdu w bieżącej pracy
        /// </summary>
        public enum StructureContent
        {
            VuActivityChangeInfo, /*5.3.53 A VuActivityChangeInfo*/
        }
    }
}
