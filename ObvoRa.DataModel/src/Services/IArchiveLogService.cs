/*
 * Declares one call that adds a text message to a log.
 */
namespace ObvoRa.DataModel.Services
{
    public interface IArchiveLogService
    {
        void AddMessageToLog(string message);
    }
}
