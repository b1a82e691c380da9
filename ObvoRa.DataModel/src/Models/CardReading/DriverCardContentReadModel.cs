/*
 * Reads a driver card through SmartCardReader and exposes the raw bytes, the card number and the
 * holder's names. Initialize must run first: it creates the reader, lists only readers that hold a
 * card, and turns four known driver error codes into the Error status instead of throwing.
 * ReadCard does nothing while Error is set; otherwise it reads from the named reader and fills the
 * identification fields, both during the read through the progress handler and again after it.
 * StopReading and Dispose act on the shared reader instance, and Dispose clears it.
 */
#region Using

using log4net;

using SCReader.Exceptions;
using SCReader.Protocols;
using SCReader.Structures;
using ObvoRa.DataModel.Delegates;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.SCReader.Exceptions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

#endregion Using

namespace ObvoRa.DataModel.Models.CardReading
{
    #region Using

    using ObvoRa.SCReader.Implementation;

    #endregion Using

    public class DriverCardContentReadModel : IDriverCardContentReadModel
    {
        #region constructor

        public DriverCardContentReadModel()
        {
            Error = CardReadingErrorStatus.NoError;
            Logger = LogManager.GetLogger(GetType());
            Readers = new ObservableCollection<string>();
        }

        #endregion

        #region Data

        /// <summary>
        /// Error codes reported by the smart card driver; HandleException turns each of them into a
        /// CardReadingErrorStatus, and ThrowExceptionByErrorPriority chooses among them.
        /// </summary>
        private const int SCardENoReadersAvailable = -2146435026;

        private const int SCardECommDataLost = -2146435025;

        private const int SCardWUnresponsiveCard = -2146434970;

        private const int SCardWRemovedCard = -2146434967;

        /// <summary>
        /// Created anew by each Initialize call and shared by the read, stop and dispose methods.
        /// </summary>
        private SmartCardReader _smartCardReader;

        /// <summary>
        /// Full reader list from the driver, kept so that a reader name chosen from Readers can be
        /// mapped back to its index here.
        /// </summary>
        private ArrayList _readersOryginal;

        /// <summary>
        /// Contains only the names of readers that hold a card.
        /// </summary>
        public ObservableCollection<string> Readers { get; private set; }

        /// <summary>
        /// Anything other than NoError makes ReadCard return without reading until Initialize runs
        /// again.
        /// </summary>
        public CardReadingErrorStatus Error { get; private set; }

        public byte [] CardContent { get; private set; }

        public string CardNumber { get; private set; }

        public string DriverFirstNames { get; private set; }

        public string DriverSurname { get; private set; }

        #endregion

        public event CardReadingProgress ReadProgressEvent;

        public ILog Logger { get; set; }

        public void Initialize()
        {
            // Clears the results of any earlier run, so a failed initialization leaves no stale
            // data behind.
            Readers.Clear();
            Error = CardReadingErrorStatus.NoError;
            CardContent = null;
            CardNumber = null;
            DriverFirstNames = null;
            DriverSurname = null;

            try
            {
                _smartCardReader = new SmartCardReader {Logger = Logger};

                _smartCardReader.InitializeReaders();

                _readersOryginal = _smartCardReader.Readers;

                // With no reader list, Initialize returns with Readers left empty and Error still
                // NoError.
                if(_readersOryginal == null)
                {
                    return;
                }

                // Readers is replaced by a new collection rather than filled in place, so code
                // holding the old instance keeps the cleared, empty one.
                Readers = new ObservableCollection<string>(GetReadersCollection(_readersOryginal));

            }
            catch (SmartCardDriverException exc)
            {
                // Known codes become an Error status and the method returns normally; any other
                // code is rethrown to the caller.
                if(HandleException(exc))
                {
                    return;
                }
                throw;
            }
        }

        /// <summary>
        /// Precondition: Initialize has run. The results are cleared first, so a read that fails or
        /// returns early leaves CardContent and the names null.
        /// </summary>
        public void ReadCard(string readerName)
        {
            CardContent = null;
            CardNumber = null;
            DriverFirstNames = null;
            DriverSurname = null;

            if(Error != CardReadingErrorStatus.NoError)
            {
                return;
            }

            try
            {
                // Gives -1 when the name is not in the full reader list or no list was loaded.
                int readerIndex = GetReaderIndex(readerName);
                _smartCardReader.ReadProgressEvent += SmartCardReaderOnReadProgressEvent;
                CardContent = _smartCardReader.Read(readerIndex);
                // Reads the identification again after a full read, covering a read that did not
                // raise progress for the identification file.
                UpdateIdentifocations();
            }
            catch(SmartCardProtocolException error)
            {
                // A protocol error with code 0 ends the read quietly, with CardContent still null;
                // other protocol codes are rethrown.
                if(error.ErrorCode == 0)
                {
                    return;
                }
                throw;
            }
            catch (SmartCardDriverException exc)
            {
                if(HandleException(exc))
                {
                    return;
                }
                throw;
            }
        }

        public void StopReading()
        {
            // The null check lets this be called before Initialize or after Dispose without
            // effect.
            if(_smartCardReader != null)
            {
                _smartCardReader.StopReading();
            }
        }

        public void Dispose()
        {
            if(_smartCardReader != null)
            {
                _smartCardReader.Dispose();
            }
            // Clearing both fields makes later StopReading and identification updates no-ops.
            _smartCardReader = null;
            _readersOryginal = null;
        }

        #region Utility methods

        /// <summary>
        /// Checks every reader for a card and records each reader's error code, so that when none
        /// holds a card the most telling error can be raised.
        /// </summary>
        private List<string> GetReadersCollection(ArrayList readersOryginal)
        {
            var errors = new List<int>();

            var cardInsertedReaders = new List<string>();

            foreach(var reader in readersOryginal)
            {
                var error = 0;

                if(_smartCardReader.IsCardInsertedIntoReader((string)reader, out error))
                {
                    cardInsertedReaders.Add((string)reader);
                }

                errors.Add(error);
            }

            // With no readers at all the error list is empty, nothing is thrown, and an empty list
            // is returned.
            if(cardInsertedReaders.Count == 0)
            {
                ThrowExceptionByErrorPriority(errors);
            }

            return cardInsertedReaders;
        }

        /// <summary>
        /// Priority order: an unresponsive card beats a removed card, which beats the first
        /// reader's code. For example, codes from three readers of [0, removed, unresponsive] raise
        /// the unresponsive-card error.
        /// </summary>
        private void ThrowExceptionByErrorPriority(List<int> errors)
        {
            if(errors.Any(i=>i == SCardWUnresponsiveCard))
            {
                throw new SmartCardDriverException(null, SCardWUnresponsiveCard);
            }

            if(errors.Any(i => i == SCardWRemovedCard))
            {
                throw new SmartCardDriverException(null, SCardWRemovedCard);
            }

            if(errors.Any())
            {
                var firstError = errors.First() ;
                // The message comes from SmatrCardDriver.GetScardErrMsg; the two cases above pass
                // a null message.
                throw new SmartCardDriverException(SmatrCardDriver.GetScardErrMsg(firstError), firstError);
            }
        }

        private int GetReaderIndex(string readerName)
        {
            if(_readersOryginal != null)
            {
                return _readersOryginal.IndexOf(readerName);
            }

            return -1;
        }

        private void SmartCardReaderOnReadProgressEvent(int totalBytesToRead, int alreadyReadBytes, DetailedReadProgressInfo details)
        {
            // Updates the card number and names while the identification file is being read, so
            // they are available before the whole card is read.
            if(details.CurrentlyReadFile == CardFile.CardIdentification)
            {
                UpdateIdentifocations();
            }
            // Copies the delegate to a local first, so a subscriber removed between the check and
            // the call cannot cause a null invocation.
            CardReadingProgress cardReadingProgress = ReadProgressEvent;
            if(cardReadingProgress != null)
            {
                cardReadingProgress(totalBytesToRead, alreadyReadBytes, details);
            }
        }

        /// <summary>
        /// Returns true when the code is one of the four known errors and Error has been set; false
        /// tells the caller to rethrow.
        /// </summary>
        private bool HandleException(SmartCardDriverException exc)
        {
            if(exc.ErrorCode == SCardENoReadersAvailable)
            {
                Error = CardReadingErrorStatus.NoReaderIsConnected;
                return true;
            }

            if(exc.ErrorCode == SCardWRemovedCard)
            {
                Error = CardReadingErrorStatus.NoCardInReader;
                return true;
            }

            if(exc.ErrorCode == SCardECommDataLost)
            {
                Error = CardReadingErrorStatus.CardReadingError;
                return true;
            }

            if(exc.ErrorCode == SCardWUnresponsiveCard)
            {
                Error = CardReadingErrorStatus.IncorrectCardInsertion;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Leaves the fields unchanged when there is no reader or no identification has been read
        /// yet.
        /// </summary>
        private void UpdateIdentifocations()
        {
            if(_smartCardReader == null)
            {
                return;
            }

            if(_smartCardReader.CardIdentification == null)
            {
                return;
            }
            
            // The card number is trimmed of surrounding whitespace; the names use their Decoded
            // text as given.
            CardNumber = _smartCardReader.CardIdentification.cardNumber.ToString().Trim();
            DriverFirstNames = _smartCardReader.CardIdentification.cardHolderName.holderFirstNames.Decoded;
            DriverSurname = _smartCardReader.CardIdentification.cardHolderName.holderSurname.Decoded;
        }

        #endregion

    }
}
