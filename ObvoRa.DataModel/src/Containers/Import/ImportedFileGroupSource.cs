/*
 * Where an imported file group came from; the default is Import.
 */
namespace ObvoRa.DataModel.Containers.Import
{
    public enum ImportedFileGroupSource
    {
        Import,
        Email
    }
}
