using System.Threading.Tasks;

namespace ObvoRa.TransicsDataCollectorService.Infrastructure
{
    /// <summary>
    /// What the Topshelf host calls when the service starts and stops.
    /// </summary>
    public interface IHostService
    {
        Task<bool> Start();

        bool Stop();
    }
}
