/*
 * Contract for reading a driver card through a named reader. It exposes the available readers, an
 * error status, the raw card content, the card number and the driver names, reports progress
 * through ReadProgressEvent, and can be halted with StopReading.
 */
using System.Collections.ObjectModel;
using log4net;
using ObvoRa.DataModel.Delegates;

namespace ObvoRa.DataModel.Models.CardReading.Interfaces
{
    public interface IDriverCardContentReadModel
    {
        ILog Logger { get; set; }

        /// <summary>
        /// List of available readers
        /// </summary>
        ObservableCollection<string> Readers { get; }
        CardReadingErrorStatus Error { get; }
        byte[] CardContent { get; }
        string CardNumber { get; }
        string DriverFirstNames { get; }
        string DriverSurname { get; }
        void Initialize();

        event CardReadingProgress ReadProgressEvent;
        void ReadCard(string readerName);
        void StopReading();
    }
}
