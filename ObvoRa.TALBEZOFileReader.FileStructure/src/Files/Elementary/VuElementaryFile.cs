/*
 * Base for vehicle-unit files: it fixes the header type to VuStructureOverhead and disables the
 * body size check, so a parsed body of any length is accepted.
 */
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary
{
    public abstract class VuElementaryFile<TBaseStructureOfFile> : ElementaryFileBase<VuStructureOverhead, TBaseStructureOfFile>, IVuElementaryFile
        where TBaseStructureOfFile : IElementaryStruct, new()
    {
        protected override void ThrowExceptionIfStructureSizeIsDifferentThenDeclaredSize(int structureSize, int declaredStructureSize)
        {
        }
    }
}
