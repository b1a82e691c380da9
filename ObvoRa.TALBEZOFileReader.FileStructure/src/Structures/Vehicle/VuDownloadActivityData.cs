/*
 * Holds one download record: the download time, the full card number, and a company or workshop
 * name, each kept under its own key and read back through a typed property.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

    public class VuDownloadActivityData : ElementaryStaticStruct<VuDownloadActivityData.StructureContent, IElementaryData>
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            this.Clear();
            this.Add(StructureContent.DownloadingTime, new TimeReal());
            this.Add(StructureContent.FullCardNumber, new FullCardNumber());
            // The properties cast each entry back to the type created here, so a member's type and
            // its property must change together.
            this.Add(StructureContent.CompanyOrWorkshopName, new Name());
        }

        public TimeReal DownloadingTime { get { return (TimeReal)this[StructureContent.DownloadingTime]; } }
        public FullCardNumber FullCardNumber { get { return (FullCardNumber)this[StructureContent.FullCardNumber]; } }
        public Name CompanyOrWorkshopName { get { return (Name)this[StructureContent.CompanyOrWorkshopName]; } }

        public enum StructureContent
        {
            DownloadingTime,
            FullCardNumber,
            CompanyOrWorkshopName
        }
    }
}
