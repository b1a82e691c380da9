/*
 * Lays out a detailed-speed section as a record array of detailed-speed blocks followed by a
 * signature array, each stored under a StructureContent key. The signature is built over a list
 * holding the speed-data array, fetched through its typed property. Parse only hands over to the
 * base.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using System.Collections.Generic;
    using Elementary;
    using Interfaces;

    public class DataDetailedSpeedStructSecondGen : ElementaryStaticStruct<DataDetailedSpeedStructSecondGen.StructureContent, IElementaryData>, IElementaryStructWithSignature
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            this.Clear();
            this.Add(StructureContent.VuDetailedSpeedData, new MainLevelSecondGenRecordArray<VuDetailedSpeedBlock>(DataTypes.RecordTypeEnum.VuDetailedSpeedBlock));
            // The speed-data array is read back here through VuDetailedSpeedData, so it must
            // already have been added on the previous line.
            this.Add(StructureContent.Signature, new SignatureArray(new List<IElementaryData> { (IElementaryData)this.VuDetailedSpeedData }, DataTypes.RecordTypeEnum.Signature));
        }

        public MainLevelSecondGenRecordArray<VuDetailedSpeedBlock> VuDetailedSpeedData
        {
            get { return (MainLevelSecondGenRecordArray<VuDetailedSpeedBlock>)this[StructureContent.VuDetailedSpeedData]; }
        }

        public SignatureArray Signature
        {
            get { return (SignatureArray)this[StructureContent.Signature]; }
        }

        public override int Parse(ref byte[] data, int startPosition)
        {
            return base.Parse(ref data, startPosition);
        }

        public enum StructureContent
        {
            VuDetailedSpeedData,
            Signature
        }
    }
}
