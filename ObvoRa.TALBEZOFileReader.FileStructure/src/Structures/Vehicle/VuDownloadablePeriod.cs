/*
 * Holds the earliest and latest downloadable times as two TimeReal members.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    public class VuDownloadablePeriod : ElementaryStaticStruct<VuDownloadablePeriod.StructureContent, TimeReal>
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            this.Clear();
            this.Add(StructureContent.MinDownloadableTime, new TimeReal());
            this.Add(StructureContent.MaxDownloadableTime, new TimeReal());
        }

        /// <summary>
        /// The element type is TimeReal rather than IElementaryData, so the indexer already returns
        /// TimeReal and these getters need no cast.
        /// </summary>
        public TimeReal MinDownloadableTime { get { return this[StructureContent.MinDownloadableTime]; } }
        public TimeReal MaxDownloadableTime { get { return this[StructureContent.MaxDownloadableTime]; } }

        public enum StructureContent
        {
            MinDownloadableTime,
            MaxDownloadableTime
        }
    }
}
