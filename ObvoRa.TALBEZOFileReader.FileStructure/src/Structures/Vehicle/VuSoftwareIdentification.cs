/*
 * Fixed-size software identification record holding a version string and an installation time,
 * built once by the static base constructor and read back through casting properties.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class VuSoftwareIdentification : ElementaryStaticStruct<VuSoftwareIdentification.StructureContent, IElementaryData>
    {
        public enum StructureContent
        {
            VuSoftwareVersion, VuSoftInstallationDate
        }

        #region MyRegion
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            // The version string is constructed with the argument 4 and added before the
            // installation time; Clear lets a repeated call rebuild both.
            Add(StructureContent.VuSoftwareVersion, new A5String(4));
            Add(StructureContent.VuSoftInstallationDate, new TimeReal());
        }
        #endregion

        public A5String VuSoftwareVersion
        {
            get { return (A5String)this[StructureContent.VuSoftwareVersion]; }
        }

        public TimeReal VuSoftInstallationDate
        {
            get { return (TimeReal)this[StructureContent.VuSoftInstallationDate]; }
        }
    }
}
