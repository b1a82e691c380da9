/*
 * Reads feeds asynchronously and returns them as a list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
namespace ObvoRa.DataModel.Services.Rss
{
    public interface IRssFeedReader
    {
        Task<List<Feed>> GetFeedsAsync();
    }
}
