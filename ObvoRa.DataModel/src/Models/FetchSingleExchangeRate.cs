/*
 * Downloads the exchange rates for a single date as a progress task. A missing table and any other
 * failure become different error messages in ReportMessage instead of exceptions. Interrupting
 * disposes the downloader, which cancels its file download.
 */
using ObvoRa.DataModel.Containers.ProgressWorker;
using ObvoRa.DataModel.Exceptions.Currency;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Currencies;
using System;
using log4net;
using Resources = ObvoRa.Localization.Properties.Resources;

namespace ObvoRa.DataModel.Models
{
    public class FetchSingleExchangeRate : IProgressTaskModel
    {
        private IExchangeRateDownloader _exchangeRateDownloader;
        private DateTime _rateDate;
        private ReportMessage _reportMessage;

        public ILog Logger { get; set; }

        public FetchSingleExchangeRate(IExchangeRateDownloader exchangeRateDownloader, DateTime rateDate)
        {
            Logger = log4net.LogManager.GetLogger(GetType());
            _exchangeRateDownloader = exchangeRateDownloader;
            _rateDate = rateDate;
            // ShowMessage starts false, so a run that succeeds reports nothing.
            _reportMessage = new ReportMessage { ShowMessage = false };;
        }
        public void InterruptProcess()
        {
            _exchangeRateDownloader.Dispose();
        }

        public event Delegates.ProgressEvent ProgressEvent;

        public void DoWork()
        {   
            // A fixed 50 percent is reported before the one blocking download, since no finer
            // progress is available.
            ProgressEvent?.Invoke(50, Resources.FetchingCurrencyTable + _rateDate.ToShortDateString());
            try
            {
                _exchangeRateDownloader.DownloadRates(_rateDate);
            }
            catch (CurrencyTableNotFoundException ex)
            {
                Logger.Error(ex);
                _reportMessage.ShowMessage = true;
                _reportMessage.MessageTitle = Resources.Error;
                // Names the date that has no table. Any other failure gets the generic connection
                // message below instead.
                _reportMessage.Message = string.Format("{0}{1}.", Resources.CurrencyTableNotFound, _rateDate.ToShortDateString());
            }                 
            catch (Exception e)
            {
                Logger.Error(e);
                _reportMessage.ShowMessage = true;
                _reportMessage.MessageTitle = Resources.Error;
                _reportMessage.Message = Resources.NBPConnectionError;
            }
        }

        public ReportMessage ReportMessage
        {
            get { return _reportMessage; }
        }

        public string Title => Resources.FetchingCurrencyTableTitle;
    }
}
