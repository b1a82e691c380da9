/*
 * Watches smart card readers by polling them and raises events when a card is inserted or removed.
 * RunCardDetection loops until StopCardDetection clears the shared flag. On each pass, ListReaders
 * opens and closes its own context to get the reader names. SingleLoopDetection then opens a new
 * context, polls every reader for ten rounds and releases it, so readers added or removed are
 * picked up on the next pass. State changes reach subscribers through CheckStateAndSignalEvent and
 * the CardInserted and CardRemoved raisers. The OnDetectingLoopDelay handler paces every round and
 * must be attached before RunCardDetection runs, or it throws.
 */
using System;
using System.Runtime.InteropServices;
using log4net;
using SCReader.Protocols;
using ObvoRa.SCReader.Delegates;

namespace ObvoRa.SCReader.Implementation
{
    public class SmartCardMonitor : ISmartCardMonitor, IDisposable
    {
        /// <summary>
        /// Keeps each reader's state between polls. CurrentState is the last event state reported
        /// and is passed back as the known state on the next poll. FirstLoopCheck marks that no
        /// successful poll has happened yet, so the initial report raises no event.
        /// </summary>
        private class ReaderStateHolder
        {
            public uint   CurrentState    { get; set; }
            public string ReaderName      { get; set; }
            public bool   FirstLoopCheck  { get; set; }
        }

        public ILog Logger { get; set; }

        /// <summary>
        /// Set by RunCardDetection and cleared by StopCardDetection, which may run on another
        /// thread. Both loops read it only after a delay round.
        /// </summary>
        private       bool    _runCardDetection;
        /// <summary>
        /// Handle from the latest EstablishContext. ReleaseContext sets it back to IntPtr.Zero, so
        /// zero means no context is open.
        /// </summary>
        private       IntPtr  _context = IntPtr.Zero;
        /// <summary>
        /// Last result codes of establishing a context and of listing readers. An error is logged
        /// only when it differs from the stored code, so a repeating failure is logged once per
        /// streak rather than on every loop.
        /// </summary>
        private       int     _previousEstablishContextError;
        private       int     _previousListReadersError;

        public event DetectingLoopDelayEvent OnDetectingLoopDelay;
        public event CardInsertedEventHandler OnCardInserted;
        public event CardRemovedEventHandler OnCardRemoved;

        public void RunCardDetection()
        {
            Log("RunCardDetection");
            // Checked here so a missing handler fails before the loop starts, not after the first
            // pass.
            if (OnDetectingLoopDelay == null)
            {
                ThrowNoLoopDelayEventHandlerException();
            }
            _runCardDetection = true;
            Log("RunCardDetection - Start");
            // Each pass re-lists readers. A null list (context failure, listing error or no
            // readers) only waits one delay and then retries.
            do
            {
                string[] readers = ListReaders();
                if (readers != null)
                {
                    SingleLoopDetection(readers);
                }
                else
                {
                    DetectingLoopDelay();
                }
            } while (_runCardDetection);
            Log("RunCardDetection - break");
            Log("RunCardDetection - Exit");
        }

        public void StopCardDetection()
        {
            Log("StopCardDetection");
            // Only clears the flag. RunCardDetection returns once the round in progress and its
            // delay have finished.
            _runCardDetection = false;
        }

        private void SingleLoopDetection(string[] readers)
        {
            // A fresh context is opened because ListReaders released its own. If opening fails, no
            // polling happens, but ReleaseContext still runs.
            if (EstablishContext(SmatrCardDriver.SCARD_SCOPE_SYSTEM) == SmatrCardDriver.SCARD_S_SUCCESS)
            {
                int nbReaders = readers.Length;
                var readerStates = new ReaderStateHolder[nbReaders];
                // A one-element array is reused, so each reader is queried in its own call, with
                // its stored state copied in first.
                var scardReaderStatesToHandle = new SmatrCardDriver.SCard_ReaderState[1];
                for (int i = 0; i < nbReaders; i++)
                {
                    readerStates[i] = new ReaderStateHolder { CurrentState = SmatrCardDriver.SCARD_STATE_UNAWARE, ReaderName = readers[i], FirstLoopCheck = true};
                }
                // Ten rounds per reader list, then control goes back to RunCardDetection to list
                // readers again. Each round polls every reader with timeout argument 250 and then
                // calls the delay handler.
                for (int loopCount = 0; loopCount < 10; loopCount++)
                {
                    for (int i = 0; i < nbReaders; i++)
                    {
                        scardReaderStatesToHandle[0].m_dwCurrentState = readerStates[i].CurrentState;
                        scardReaderStatesToHandle[0].m_szReader = readerStates[i].ReaderName;
                        if (SmatrCardDriver.SCardGetStatusChange(_context, 250, scardReaderStatesToHandle, 1) == SmatrCardDriver.SCARD_S_SUCCESS)
                        {
                            uint eventState = scardReaderStatesToHandle[0].m_dwEventState;
                            uint currentState = scardReaderStatesToHandle[0].m_dwCurrentState;

                            CheckStateAndSignalEvent(scardReaderStatesToHandle[0].m_szReader, eventState, currentState, readerStates[i].FirstLoopCheck);

                            // Only a successful call updates the stored state. On failure the
                            // reader keeps its old state and FirstLoopCheck and is retried in the
                            // next round.
                            readerStates[i].CurrentState = eventState;
                            readerStates[i].FirstLoopCheck = false;
                        }
                    }
                    DetectingLoopDelay();
                    // Checked once per round, so a stop request waits for all readers in the round
                    // and for the delay.
                    if (_runCardDetection == false)
                    {
                        break;
                    }
                }
            }
            ReleaseContext();
        }

        private void CheckStateAndSignalEvent(string readerName, uint eventState, uint currentState, bool bFirstLoop)
        {
            // No event is raised unless the change flag is set. None is raised on a reader's first
            // successful poll either, where the change from UNAWARE only reports the initial
            // state, so a card already present raises nothing.
            if (((eventState & SmatrCardDriver.SCARD_STATE_CHANGED) == SmatrCardDriver.SCARD_STATE_CHANGED) && bFirstLoop == false)
            {
                // The bits are tested independently, so one call can raise more than one event.
                if ((eventState & 16u) == 16u)
                {
                    CardRemoved(readerName);
                }
                // Insertion by presence: the present bit is set in the event state but was clear
                // in the state passed in. Example: a stored state without the present bit and an
                // event state with it give CardInserted.
                if ((eventState & SmatrCardDriver.SCARD_STATE_PRESENT) == SmatrCardDriver.SCARD_STATE_PRESENT && 
                    (eventState & SmatrCardDriver.SCARD_STATE_PRESENT) != (currentState & SmatrCardDriver.SCARD_STATE_PRESENT))
                {
                    CardInserted(readerName);
                }
                if ((eventState & 64u) == 64u)
                {
                    CardInserted(readerName);
                }
            }
        }

        private string[] ListReaders()
        {
            if (EstablishContext(SmatrCardDriver.SCARD_SCOPE_SYSTEM) != SmatrCardDriver.SCARD_S_SUCCESS)
                return null;

            string[] readers = null;
            uint pcchReaders = 0;

            IntPtr mszReaders = IntPtr.Zero;

            // The first call passes a zero buffer to get the needed length in pcchReaders. The
            // buffer is then allocated and the call repeated.
            int nRes = SmatrCardDriver.SCardListReaders(_context, null, mszReaders, out pcchReaders);
            if (nRes != SmatrCardDriver.SCARD_S_SUCCESS)
            {
                if (nRes != _previousListReadersError)
                {
                    LogError(nRes, "SCardListReaders_0");
                }
            }
            // Stored even on success, so a later return of the same error is logged again.
            _previousListReadersError = nRes;

            if (nRes == SmatrCardDriver.SCARD_S_SUCCESS)
            {
                // Once allocated, the buffer is freed below whether or not the second call
                // succeeds.
                mszReaders = Marshal.AllocHGlobal((int)pcchReaders);
                nRes = SmatrCardDriver.SCardListReaders(_context, null, mszReaders, out pcchReaders);
                if (nRes != SmatrCardDriver.SCARD_S_SUCCESS)
                {
                    LogError(nRes, "SCardListReaders_1");
                }
                if (nRes == SmatrCardDriver.SCARD_S_SUCCESS)
                {
                    // Each byte becomes one char. The buffer holds the names separated by zero
                    // bytes and ends with one extra zero.
                    var res = new char[pcchReaders];
                    int nZeroCount = 0;

                    for (int i = 0; i < pcchReaders; i++)
                    {
                        res[i] = (char)Marshal.ReadByte(mszReaders, i);
                        if (res[i] == 0)
                        {
                            nZeroCount++;
                        }
                    }
                    // The zero count minus the final terminator equals the number of names.
                    // Example: bytes A,0,B,C,0,0 give pcchReaders 6 and three zeros, so two names.
                    // A buffer holding only the terminator gives zero, and readers stays null.
                    nZeroCount--;
                    if (nZeroCount != 0)
                    {
                        readers = new string[nZeroCount];

                        var res0 = new char[pcchReaders];
                        int nPos = 0;
                        int nIdx = 0;

                        // Stops before the final terminator, and each zero closes the current
                        // name. Tracing A,0,B,C,0: after A a zero yields "A", and after B and C a
                        // zero yields "BC".
                        for (int i = 0; i < pcchReaders - 1; i++)
                        {
                            res0[nPos] = res[i];
                            if (res0[nPos] == 0)
                            {
                                readers[nIdx] = new string(res0, 0, nPos);
                                nIdx++;
                                nPos = 0;
                                res0 = new char[pcchReaders];
                            }
                            else
                            {
                                nPos++;
                            }
                        }
                    }
                }
                Marshal.FreeHGlobal(mszReaders);
            }
            ReleaseContext();

            return readers;
        }

        public int EstablishContext(int scope)
        {
            // Cleared first so a failed call leaves no old handle. Callers pair each call with
            // ReleaseContext.
            _context = IntPtr.Zero;

            int res = SmatrCardDriver.SCardEstablishContext(scope, 0, 0, ref _context);
            if (res != SmatrCardDriver.SCARD_S_SUCCESS)
            {
                if (_previousEstablishContextError != res)
                {
                    LogError(res, "SCardEstablishContext");
                }
            }
            _previousEstablishContextError = res;

            return res;
        }

        private void ReleaseContext()
        {
            if (_context != IntPtr.Zero)
            {
                int res = SmatrCardDriver.SCardReleaseContext(_context);
                // Zeroed before the result is checked, so repeated calls, Dispose included, never
                // release the same handle twice.
                _context = IntPtr.Zero;
                if (res != SmatrCardDriver.SCARD_S_SUCCESS)
                {
                    LogError(res, "SCardReleaseContext");
                }
            }
        }

        public void Dispose()
        {
            // Releases a context left open if detection was interrupted. It does not stop the
            // loop.
            ReleaseContext();
        }

        private void LogError(int nErrCode, string additionalDescription)
        {
            if (Logger!=null)
            {
                string description = SmatrCardDriver.GetScardErrMsg(nErrCode);
                description += " Funkcja:" + additionalDescription;
                Logger.Error(description);
            }
        }

        private void Log(string message)
        {
            if (Logger != null)
            {
                Logger.Debug(message);
            }
        }

        protected void CardInserted(string readerName)
        {
            // The delegate is copied before the null check, so a handler removed on another thread
            // between the check and the call cannot leave a null to invoke. The other raisers use
            // the same pattern.
            CardInsertedEventHandler eventHandler = OnCardInserted; //Kopia wskazania
            if (eventHandler != null)
            {
                eventHandler(readerName);
            }
        }

        protected void CardRemoved(string readerName)
        {
            CardRemovedEventHandler eventHandler = OnCardRemoved; //Kopia wskazania
            if (eventHandler != null)
            {
                eventHandler(readerName);
            }
        }

        /// <summary>
        /// Pacing is left to the subscriber. A missing handler throws instead of letting polling
        /// run with no pause.
        /// </summary>
        protected void DetectingLoopDelay()
        {
            DetectingLoopDelayEvent eventHandler = OnDetectingLoopDelay; //Kopia wskazania
            if (eventHandler == null)
            {
                ThrowNoLoopDelayEventHandlerException();
            }
            // ReSharper disable once PossibleNullReferenceException
            eventHandler();
        }

        private void ThrowNoLoopDelayEventHandlerException()
        {
            throw new ArgumentNullException("OnDetectingLoopDelay", "Brak obsługi zdarzenia. Użyj np. Thread.Sleep(100)");
        }
    }
}
