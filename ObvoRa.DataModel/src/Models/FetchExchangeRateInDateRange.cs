/*
 * Runs the exchange rate download for each day of an inclusive date range as a progress task. It
 * reports progress and the current day through ProgressEvent before each download. A day without a
 * table is reported and skipped. Any other error stops the loop and fills ReportMessage for the
 * caller to show. InterruptProcess sets a flag that is checked before each day, so the download
 * already running finishes first.
 */
using System;
using ObvoRa.DataModel.Containers.ProgressWorker;
using ObvoRa.DataModel.Exceptions.Currency;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Currencies;
using log4net;
using Resources = ObvoRa.Localization.Properties.Resources;

namespace ObvoRa.DataModel.Models
{
    public class FetchExchangeRateInDateRange : IProgressTaskModel
    {
        private IExchangeRateDownloader _exchangeRateDownloader;
        private readonly ReportMessage _reportMessage;
        private bool _interruptSignal;
        private DateTime _dateTo;
        private DateTime _dateFrom;

        public ILog Logger { get; set; }

        public FetchExchangeRateInDateRange(IExchangeRateDownloader exchangeRateDownloader, DateTime dateFrom,DateTime dateTo)
        {
            Logger = log4net.LogManager.GetLogger(GetType());
            _exchangeRateDownloader = exchangeRateDownloader;
            _reportMessage = new ReportMessage { ShowMessage = false };
            _dateFrom = dateFrom;
            _dateTo = dateTo;
        }

        private void FetchCurrencyRatesInDateRange(DateTime dateFrom, DateTime dateTo)
        {
            // The range is inclusive, so it covers timeSpan.Days + 1 days.
            var timeSpan = dateTo - dateFrom;
            int i = 1;
            for (DateTime tmpDate = dateFrom; tmpDate <= dateTo; tmpDate = tmpDate.AddDays(1))
            {
                if (_interruptSignal)
                {
                    break;
                }
                // Percentage of days done. For a ten-day range, Days is 9, so the first successful
                // day reports 1*100/10 = 10.
                var progress = i * 100 / (timeSpan.Days + 1);
                try
                {
                    ProgressEvent.Invoke(progress, Resources.FetchingCurrencyTable + tmpDate.ToShortDateString());
                    _exchangeRateDownloader.DownloadRates(tmpDate);
                    i++;
                }
                catch (CurrencyTableNotFoundException)
                {
                    // A missing table for one day does not stop the range. The loop moves on to
                    // the next day.
                    ProgressEvent.Invoke(progress, Resources.CurrencyTableNotFound + tmpDate.ToShortDateString());
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    // Any other failure ends the whole range and leaves an error message in
                    // ReportMessage.
                    _interruptSignal = true;
                    _reportMessage.ShowMessage = true;
                    _reportMessage.MessageTitle = Resources.Error;
                    _reportMessage.Message = Resources.NBPConnectionError;
                    break;
                }
            }
        }

        public void InterruptProcess()
        {
            _interruptSignal = true;
        }

        public event Delegates.ProgressEvent ProgressEvent;

        public void DoWork()
        {
            FetchCurrencyRatesInDateRange(_dateFrom, _dateTo);
        }

        public ReportMessage ReportMessage
        {
            get { return _reportMessage; }
        }

        public string Title => Resources.FetchingCurrencyTableTitle;
    }
}
