namespace ObvoRa.TALBEZOFileReader.FileStructure.Files.Elementary
{
    using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

    /// <summary>
    /// Represents any elementary file
    /// </summary>
    /// <typeparam name="TBaseStructureOfFile">The instantiated base structure layout</typeparam>
    public abstract class ElementaryFile<TBaseStructureOfFile> : ElementaryFileBase<FileStructureOverhead, TBaseStructureOfFile>
        where TBaseStructureOfFile : IElementaryStruct, new()
    {
    }
}
