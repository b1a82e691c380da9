/*
 * Maps the card file with identifier 0x0002 onto a CardIccIdentification body. Its size check is
 * overridden with an empty method, so a body of any parsed length is accepted while the ID is
 * still checked.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class ICC : ElementaryFile<CardIccIdentification>
    {
        #region INHERITED FIELDS
        public override int FileIdentifier
        {
            get { return 0x0002; }
        }
        #endregion

        #region PROTECTED
        //Nie ma sensu sprawdzać dostarczonego rozmiaru
        protected override void ThrowExceptionIfStructureSizeIsDifferentThenDeclaredSize(int structureSize, int declaredStructureSize)
        {

        }
        #endregion
    }
}
