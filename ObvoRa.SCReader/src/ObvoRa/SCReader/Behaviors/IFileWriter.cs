/*
 * Writes bytes to a path; on failure, the event can supply another path.
 */
namespace ObvoRa.SCReader.Behaviors
{
    using ObvoRa.SCReader.Delegates;

    public interface IFileWriter
    {
        event WriteException WriteExceptionEventHandler;

        string WriteAllBytes(string path, byte[] bytes);
    }
}
