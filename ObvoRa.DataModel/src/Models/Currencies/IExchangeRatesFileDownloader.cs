/*
 * Downloads a file from a URL, returning a string, and can cancel the download.
 */
namespace ObvoRa.DataModel.Models.Currencies
{
    public interface IExchangeRatesFileDownloader
    {
        string DownloadFile(string url);
        void CancelDownloading();
    }
}
