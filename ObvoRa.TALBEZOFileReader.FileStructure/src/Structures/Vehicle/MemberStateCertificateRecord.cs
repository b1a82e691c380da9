/*
 * Wraps a certificate as a single RawData member sized by the caller, with both size bounds tied
 * to that size.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class MemberStateCertificateRecord : ElementaryStruct<MemberStateCertificateRecord.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            Certificate
        }

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            // This is the only member built from targetSizeOfStructure: RawData receives that
            // value, so the certificate's extent follows the caller's target rather than a
            // constant.
            Add(StructureContent.Certificate, new RawData(targetSizeOfStructure));
        }


        public RawData Certificate
        {
            get { return (RawData)this[StructureContent.Certificate]; }
        }

        /// <summary>
        /// Max and min both return DataStructureSize, so once built for a target, that size is the
        /// only one allowed.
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
    }
}
