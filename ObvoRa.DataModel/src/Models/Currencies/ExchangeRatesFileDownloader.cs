/*
 * Fetches a URL over HTTP with no proxy and returns the body decoded as ISO-8859-2 text, or an
 * empty string when the response has no stream. The request is kept in a field so
 * CancelDownloading can abort the one started last. Before any download, CancelDownloading does
 * nothing.
 */
using System.IO;
using System.Net;
using System.Text;

namespace ObvoRa.DataModel.Models.Currencies
{
    public class ExchangeRatesFileDownloader : IExchangeRatesFileDownloader
    {
        private HttpWebRequest _webRequest;

        public string DownloadFile(string url)
        {
            _webRequest = (HttpWebRequest)WebRequest.Create(url);
            _webRequest.Proxy = null;
            var stringRates = string.Empty;
            // Errors raised by GetResponse are not caught here and reach the caller.
            using (HttpWebResponse response = (HttpWebResponse)_webRequest.GetResponse())
            {
                var inputstream = response.GetResponseStream();
                var enc = Encoding.GetEncoding("iso-8859-2");

                if (inputstream != null)
                {
                    StreamReader strmReader = new StreamReader(inputstream, enc);
                    stringRates = strmReader.ReadToEnd();
                    strmReader.Close();
                }
            }

            return stringRates;
        }

        public void CancelDownloading()
        {
            if (_webRequest != null)
            {
                _webRequest.Abort();
            }
        }
    }
}
