/*
 * Whether data came from a file or a card; the default is File.
 */
namespace ObvoRa.DataModel.Containers.Import
{
    public enum Source
    {
        File,
        Card
    }
}
