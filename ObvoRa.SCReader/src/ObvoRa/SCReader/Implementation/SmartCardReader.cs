/*
 * Reads the elementary files of a card through WinSCard and returns them all concatenated into one
 * byte array. InitializeReaders must run first: it opens the context, fills Readers and looks up
 * the T0 and T1 send-PCI pointers that Read later hands to SmartCardProtocol. Read connects to the
 * chosen reader and walks a fixed list of files. It uses the parsed application identification to
 * resize the variable-length ones, and when the card also accepts the second-generation
 * application, it appends a second file list to the same stream. Protocol callbacks become
 * cumulative byte counts for ReadProgressEvent, and StopReading forwards to the protocol object of
 * the read in progress.
 */
namespace ObvoRa.SCReader.Implementation
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text;

    using global::SCReader.Exceptions;
    using ObvoRa.SCReader.Protocols;
    using ObvoRa.TALBEZOFileReader.FileStructure.Structures;

    using log4net;

    /// <summary>
    /// Each instance holds one context in _cardContext and at most one card handle in _card, and
    /// the public methods share both fields, so each Read replaces whatever connection the previous
    /// one left.
    /// </summary>
    public class SmartCardReader : IDisposable
    {
        /// <summary>
        /// Opened by InitializeReaders, used by every connect call, and released and zeroed by
        /// Dispose.
        /// </summary>
        private IntPtr _cardContext;
        /// <summary>
        /// Handle of the current card connection; zero means not connected, which both ConnectSCard
        /// and DisconnectSCard test.
        /// </summary>
        private IntPtr _card;

        /// <summary>
        /// Addresses of the send-PCI structures for T0 and T1, looked up at the end of
        /// InitializeReaders; Read picks one of them according to _activeProtocol.
        /// </summary>
        private IntPtr _sendPciT0;
        private IntPtr _sendPciT1;

        /// <summary>
        /// These kernel32 imports are used only by GetPciT0 and GetPciT1 to resolve exported
        /// symbols of Winscard.dll.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(string fileName);

        [DllImport("kernel32.dll")]
        private static extern void FreeLibrary(IntPtr handle);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr handle, string procName);

        /// <summary>
        /// Set by SCardConnect or SCardReconnect; it is zeroed before each call so an old value
        /// does not survive a new connection.
        /// </summary>
        private int _activeProtocol;

        /// <summary>
        /// Optional; Log and LogError do nothing while it is null.
        /// </summary>
        public ILog Logger { get; set; }

        /// <summary>
        /// totalBytesToRead is the summed FileLen of the active file list and alreadyReadBytes the
        /// cumulative position across that list, both computed in OnProgress.
        /// </summary>
        public delegate void ReadProgress(int totalBytesToRead, int alreadyReadBytes, global::SCReader.Structures.DetailedReadProgressInfo details);

        public event ReadProgress ReadProgressEvent;

        /// <summary>
        /// Turns per-file progress into a position across the whole list: the sizes of entries
        /// enumerated before the one whose FileId matches CurrentlyReadFile form the offset, and
        /// AlreadyReadBytes is added. With entries of 25, 8 and 194 bytes and 5 bytes read of the
        /// second, the total is 227 and the position 25 + 5 = 30. The position is capped at the
        /// total; if no entry matches, it is just AlreadyReadBytes. Sizes are summed on every call
        /// because ActualizeDriverFilesToReadSize changes FileLen partway through a read.
        /// </summary>
        protected virtual void OnProgress(Dictionary<global::SCReader.Structures.FIDs, global::SCReader.Structures.DriverCardFileInfo> filesToRead, global::SCReader.Structures.DetailedReadProgressInfo details)
        {
            // Copying the delegate to a local means a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            ReadProgress handler = ReadProgressEvent;
            if (handler != null)
            {
                var totalSize = 0;
                int alreadyRead = 0;
                foreach (var item in filesToRead)
                {
                    if(item.Value.FileId == details.CurrentlyReadFile)
                    {
                        alreadyRead = totalSize;
                    }
                    totalSize += item.Value.FileLen;
                }
                alreadyRead += details.AlreadyReadBytes;
                if(alreadyRead > totalSize)
                {
                    alreadyRead = totalSize;
                }
                handler(totalSize, alreadyRead, details);
            }
        }

        /// <summary>
        /// Private channel through which StopReading reaches the SmartCardProtocol of the current
        /// read; Read subscribes it at the start and removes it on both the success and the failure
        /// path.
        /// </summary>
        private delegate void TerminateReading();

        private event TerminateReading TerminateReadingEvent;

        /// <summary>
        /// Reader names split from the multi-string returned by SCardListReaders; Read's
        /// readerIndex indexes this list. It is null until InitializeReaders gets that far.
        /// </summary>
        public ArrayList Readers { get; private set; }

        /// <summary>
        /// Cleared at the start of each Read and by InitializeReaders; it is filled from
        /// EF_Identification and stays null if the read fails earlier or the raw bytes are null.
        /// </summary>
        public CardIdentification CardIdentification { get; private set; }

        /// <summary>
        /// Has an effect only while Read is running, because that is the only time
        /// TerminateReadingEvent has a subscriber. What stopping means is up to
        /// SmartCardProtocol.TerminateReading.
        /// </summary>
        public void StopReading()
        {
            if(TerminateReadingEvent != null)
                TerminateReadingEvent();
        }

        /// <summary>
        /// Metoda odczytuje dane karty i zwraca ich strukturę.
        /// </summary>
        public byte[] Read(int readerIndex)
        {
            // Same as the two-argument overload with the card download time update turned on.
            return Read(readerIndex, true);
        }

        /// <summary>
        /// Metoda odczytuje dane karty i zwraca ich strukturę.
        /// </summary>
        public byte[] Read(int readerIndex, bool updateCardDownloadTime)
        {
            // Every file is appended to this one stream in read order; 30000 is only the initial
            // capacity and the stream grows as needed.
            var memStream = new MemoryStream(1000 * 30);
            CardIdentification = null;
            // Throws if Readers is still null or the connect fails; nothing has been subscribed
            // yet at this point, so no cleanup is needed.
            ConnectSCard(readerIndex);

            Log("Rozpoczęcie odczytu danych z karty kierowcy przy pomocy protokołu " + this._activeProtocol);

            // Any protocol other than T0 uses the T1 PCI.
            var dwSendPci = this._activeProtocol == global::SCReader.Protocols.SmatrCardDriver.SCARD_PROTOCOL_T0 ? _sendPciT0 : _sendPciT1;
            SmartCardProtocol scProtocol = new SmartCardProtocol(_card, dwSendPci);
            scProtocol.Logger = Logger;

            // A fresh dictionary is used per Read because ActualizeDriverFilesToReadSize below
            // overwrites its FileLen values.
            var driverFilesToRead = GetDriverFilesToRead();

            // Bridges the protocol's per-file callback into OnProgress, measured against the
            // first-generation list.
            SmartCardProtocol.ReadFileProgress handler = (id, bytes, readBytes) => 
                {
                    var details = new global::SCReader.Structures.DetailedReadProgressInfo { CurrentlyReadFile = id, AlreadyReadBytes = readBytes, FileSizeInBytes = bytes };
                    OnProgress(driverFilesToRead, details);
                };
            scProtocol.ReadProgressEvent += handler;

            // From here until the subscription is removed, StopReading reaches this protocol
            // instance.
            TerminateReadingEvent += scProtocol.TerminateReading;
            byte[] retVal;
            try
            {
                // EF_ICC and EF_IC are read before SC_SelectTachoApplicationDF, and their raw
                // bytes are kept so the second-generation pass can hand them to another
                // SaveInTALBEZO overload.
                byte[] raw0001 = scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_ICC]);
                byte[] raw0005 = scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_IC]);
                scProtocol.SC_SelectTachoApplicationDF();
                byte[] raw0203 = scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_Card_Certificate]);
                byte[] raw0209 = scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_CA_Certificate]);
                // EF_Application_Identification must be read before EF_Identification and the
                // variable-length files, because its parsed counts set their FileLen; any file
                // read above this point uses the default size.
                byte[] raw0501 = scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_Application_Identification]);

                // Null raw bytes give a null appInfo, and ActualizeDriverFilesToReadSize then
                // leaves every default size in place.
                var appInfo = ExtractApplicationIdentification(raw0501);
                this.ActualizeDriverFilesToReadSize(driverFilesToRead, appInfo);
                byte[] raw0520 = scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_Identification]);
                this.CardIdentification = ExtractIdentification(raw0520);

                // SC_UpdateCurrentFileEF comes right after EF_Card_Download is saved and is given
                // no file id, so keep the two calls together when reordering.
                scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_Card_Download]);
                // The value written is the current UTC time converted by TimeReal.GetTimeReal;
                // with updateCardDownloadTime false, nothing is written to the card.
                if(updateCardDownloadTime)
                    scProtocol.SC_UpdateCurrentFileEF(global::SCReader.Structures.TimeReal.GetTimeReal(DateTime.UtcNow));
                scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_Driving_License_Info]);
                scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_Events_Data]);
                scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_Faults_Data]);
                scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_Driver_Activity_Data]);
                scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_Vehicles_Used]);
                scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_Places]);
                scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_Control_Activity_Data]);
                scProtocol.SaveInTALBEZO(memStream, driverFilesToRead[global::SCReader.Structures.FIDs.EF_Specific_Conditions]);
                // The first-generation handler is removed before the second pass; otherwise both
                // handlers would fire and progress would also be measured against the wrong list.
                scProtocol.ReadProgressEvent -= handler;

                // The second set of files is appended only when this selection returns true;
                // otherwise the stream holds just the first-generation files.
                if (scProtocol.SC_SelectTachoApplicationDFSecondGen())
                {
                    var driverFilesToReadSecondGen = GetDriverFilesToReadSecondGen();

                    SmartCardProtocol.ReadFileProgress handlerSecondGen = (id, bytes, readBytes) =>
                    {
                        var details = new global::SCReader.Structures.DetailedReadProgressInfo { CurrentlyReadFile = id, AlreadyReadBytes = readBytes, FileSizeInBytes = bytes };
                        OnProgress(driverFilesToReadSecondGen, details);
                    };
                    scProtocol.ReadProgressEvent += handlerSecondGen;

                    Log("Odczytu danych z karty kierowcy drugiej generacji.");

                    // The bytes already read for EF_ICC and EF_IC in the first pass are passed to
                    // the three-argument overload here.
                    scProtocol.SaveInTALBEZO(raw0001, memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_ICC]);
                    scProtocol.SaveInTALBEZO(raw0005, memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_IC]);
                    // These raw bytes are parsed only after the certificates are saved, but the
                    // sizes they give are applied before EF_Identification and every
                    // variable-length file.
                    byte[] raw0501SecondGen = scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_Application_Identification]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_Card_Certificate]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_SignCertificate]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_CA_Certificate]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_Link_Certificate]);

                    var appInfoSecondGen = ExtractApplicationIdentificationSecondGen(raw0501SecondGen);
                    // A null parse result leaves the defaults from GetDriverFilesToReadSecondGen.
                    ActualizeDriverFilesToReadSizeSecondGen(driverFilesToReadSecondGen, appInfoSecondGen);

                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_Identification]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_Card_Download]);
                    if(updateCardDownloadTime)
                        scProtocol.SC_UpdateCurrentFileEF(global::SCReader.Structures.TimeReal.GetTimeReal(DateTime.UtcNow));
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_Driving_License_Info]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_Events_Data]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_Faults_Data]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_Driver_Activity_Data]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_Vehicles_Used]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_Places]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_Current_Usage]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_Control_Activity_Data]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_Specific_Conditions]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_VehicleUnits_Used]);
                    scProtocol.SaveInTALBEZO(memStream, driverFilesToReadSecondGen[global::SCReader.Structures.FIDs.EF_GNSS_Places]);

                    // Removed here so the handler does not outlive the second pass.
                    scProtocol.ReadProgressEvent -= handlerSecondGen;
                }

                Log("Zakończenie odczytu danych z karty kierowcy.");
            }
            catch (Exception exc)
            {
                // On any failure the terminate subscription is removed and the card disconnected,
                // then the exception is rethrown unchanged; the partly filled stream is discarded.
                Log(exc.Message);
                TerminateReadingEvent -= scProtocol.TerminateReading;
                DisconnectSCard();
                throw;
            }
            // Position is reset, but the copy below is driven by Length, not by the position.
            memStream.Flush();
            memStream.Position = 0;
            // The success path performs the same unsubscribe and disconnect as the catch block
            // before building the result.
            TerminateReadingEvent -= scProtocol.TerminateReading;
            DisconnectSCard();

            // GetBuffer returns the whole underlying array including unused capacity, so only the
            // first Length bytes are copied into an exactly sized result.
            var buffer = memStream.GetBuffer();
            retVal = new byte[memStream.Length];
            Buffer.BlockCopy(buffer, 0, retVal, 0, (int)memStream.Length);
            
            return retVal;
        }

        /// <summary>
        /// Inicjalizacja uprawnień do czytników kart.
        /// </summary>
        public void InitializeReaders()
        {
            // Readers, CardIdentification and the context handle are cleared first, so a failed
            // initialization leaves no reader list behind.
            Log("Rozpoczęta inicjalizacja.");
            this.Readers = null;
            this.CardIdentification = null;
            this._cardContext = IntPtr.Zero;

            Log("SCardEstablishContext");
            // Each WinSCard result is compared with SCARD_S_SUCCESS; ThrowErrorException logs the
            // code and throws SmartCardDriverException carrying it.
            Int32 retCode = global::SCReader.Protocols.SmatrCardDriver.SCardEstablishContext(2, 0, 0, ref this._cardContext);
            if(retCode != global::SCReader.Protocols.SmatrCardDriver.SCARD_S_SUCCESS)
            {
                this.ThrowErrorException(retCode, "SCardEstablishContext()");
            }

            // A one-byte zeroed buffer is passed by ref along with caller; after the call,
            // readerGroup and caller are read as the group multi-string and its length, which
            // GetArray splits.
            IntPtr readerGroup = Marshal.AllocHGlobal(1);
            Marshal.WriteByte(readerGroup, 0, 0);

            Int32 caller = -1;
            Log("SCardListReaderGroups");
            retCode = global::SCReader.Protocols.SmatrCardDriver.SCardListReaderGroups(this._cardContext, ref readerGroup, ref caller);
            if(retCode != global::SCReader.Protocols.SmatrCardDriver.SCARD_S_SUCCESS)
            {
                ThrowErrorException(retCode, "SCardListReaderGroups()");
            }

            ArrayList groupsArray = GetArray(readerGroup, caller);
            Log("SCardListReaderGroups groups: " + groupsArray.Count);
            // Only the first group name is used, so readers are listed from that group alone.
            String groupName = groupsArray[0].ToString();
            Log("Group name: " + groupName);

            IntPtr readerList = Marshal.AllocHGlobal(1);
            Marshal.WriteByte(readerList, 0, 0);

            caller = -1;
            Log("SCardListReaders");
            retCode = global::SCReader.Protocols.SmatrCardDriver.SCardListReaders(this._cardContext, groupName, ref readerList, ref caller);
            if(retCode != global::SCReader.Protocols.SmatrCardDriver.SCARD_S_SUCCESS)
            {
                ThrowErrorException(retCode, "SCardListReaders()");
            }
            
            // The same split as for the groups; each entry becomes one reader name.
            this.Readers = GetArray(readerList, caller);
            Log("Zostały oczytane readery.");
            foreach(object s in this.Readers)
            {
                Log("Reader: " + s);
            }

            // The PCI pointers are looked up last, after Readers is filled.
            Log("Pobieranie GetPciT0()");
            this._sendPciT0 = GetPciT0();
            Log("Pobieranie GetPciT1()");
            this._sendPciT1 = GetPciT1();
            Log("Zakończona inicjalizacja.");
        }

        /// <summary>
        /// Checks for a card by trying an exclusive T0 or T1 connect and, if a handle comes back,
        /// disconnecting at once with SCARD_LEAVE_CARD. Any connect failure yields false, so a card
        /// that is present but cannot be connected also reports false; errorCode carries the
        /// SCardConnect result so callers can tell the cases apart. It uses a local handle and
        /// never touches _card.
        /// </summary>
        public bool IsCardInsertedIntoReader(string readerName, out int errorCode)
        {
            IntPtr scard = IntPtr.Zero;
            Int32 protocol = 0;
            Log("IsCardInsertedIntoReader.SCardConnect " + readerName);
            var retCode = global::SCReader.Protocols.SmatrCardDriver.SCardConnect(_cardContext, readerName, global::SCReader.Protocols.SmatrCardDriver.SCARD_SHARE_EXCLUSIVE, global::SCReader.Protocols.SmatrCardDriver.SCARD_PROTOCOL_T0 | global::SCReader.Protocols.SmatrCardDriver.SCARD_PROTOCOL_T1, ref scard, ref protocol);
            errorCode = retCode;
            if(retCode != global::SCReader.Protocols.SmatrCardDriver.SCARD_S_SUCCESS)
            {
                LogError(retCode, "IsCardInsertedIntoReader.SCardConnect()");
            }
            // The answer depends on the handle, not on retCode; a failed disconnect is only logged
            // and the result is still true.
            if(scard != IntPtr.Zero)
            {
                Log("IsCardInsertedIntoReader.SCardDisconnect");
                retCode = global::SCReader.Protocols.SmatrCardDriver.SCardDisconnect(scard, global::SCReader.Protocols.SmatrCardDriver.SCARD_LEAVE_CARD);
                if(retCode != global::SCReader.Protocols.SmatrCardDriver.SCARD_S_SUCCESS)
                {
                    LogError(retCode, "IsCardInsertedIntoReader.SCardDisconnect()");
                }
                Log("IsCardInsertedIntoReader Karta Podlaczona " + readerName);
                return true;
                
            }
            Log("IsCardInsertedIntoReader Brak Karty " + readerName);
            return false;
        }

        /// <summary>
        /// Nawiązuje połączenie z czytnikiem kart.
        /// </summary>
        /// <param name="readerIndex">Czytnik, który ma być używany do połączenia z kartą.</param>
        private void ConnectSCard(int readerIndex)
        {
            // Indices other than -1 are checked only by the ArrayList indexer, which throws
            // ArgumentOutOfRangeException past the end of the list.
            if(this.Readers == null)
            {
                throw new ArgumentNullException("Readers");
            }
            if(readerIndex == -1)
            {
                throw new ArgumentOutOfRangeException("readerIndex", readerIndex, "Niewłaściwa wartość parametru.");
            }
            // A handle left from a previous connection is reconnected first; if that fails,
            // ReconnectSCard disconnects and throws, so no new connect is attempted.
            if(this._card != IntPtr.Zero)
            {
                this.ReconnectSCard(global::SCReader.Protocols.SmatrCardDriver.SCARD_SHARE_EXCLUSIVE, Int32.MinValue, global::SCReader.Protocols.SmatrCardDriver.SCARD_LEAVE_CARD);
            }
            this._card = IntPtr.Zero;
            this._activeProtocol = 0;

            string readerName = (string)this.Readers[readerIndex];
            Log("Nawiązywanie połaczenia z readerem o nazwie: " + readerName);

            Log("SCardConnect");
            // _activeProtocol receives the protocol the card settled on, and Read uses it to pick
            // the PCI.
            int retCode = global::SCReader.Protocols.SmatrCardDriver.SCardConnect(this._cardContext, readerName, global::SCReader.Protocols.SmatrCardDriver.SCARD_SHARE_EXCLUSIVE, global::SCReader.Protocols.SmatrCardDriver.SCARD_PROTOCOL_T0 | global::SCReader.Protocols.SmatrCardDriver.SCARD_PROTOCOL_T1, ref this._card, ref this._activeProtocol);
            if(retCode != global::SCReader.Protocols.SmatrCardDriver.SCARD_S_SUCCESS)
            {
                this.ThrowErrorException(retCode, "SCardConnect()");
            }
            Log("Połączono.");
        }

        /// <summary>
        /// Reconnects the existing _card with the given share mode, preferred protocols and
        /// initialization action. On failure it calls DisconnectSCard before throwing.
        /// </summary>
        private void ReconnectSCard(int dwShareMode, int dwPreferredProtocols, int dwInitialization)
        {
            Log("ReconnectSCard");
            this._activeProtocol = 0;
            Log("SCardReconnect");
            int retCode = global::SCReader.Protocols.SmatrCardDriver.SCardReconnect(this._card, dwShareMode, dwPreferredProtocols, dwInitialization, ref this._activeProtocol);
            if(retCode != global::SCReader.Protocols.SmatrCardDriver.SCARD_S_SUCCESS)
            {
                this.DisconnectSCard();
                this.ThrowErrorException(retCode, "SCardReconnect");
            }
            Log("Połączono powtórnie.");
        }

        /// <summary>
        /// Does nothing when not connected. A failed SCardDisconnect is logged without throwing and
        /// leaves _card unchanged, so a later call tries again.
        /// </summary>
        private void DisconnectSCard()
        {
            if(this._card != IntPtr.Zero)
            {
                Log("SCardDisconnect");
                int retCode = global::SCReader.Protocols.SmatrCardDriver.SCardDisconnect(this._card, global::SCReader.Protocols.SmatrCardDriver.SCARD_LEAVE_CARD);
                if(retCode != global::SCReader.Protocols.SmatrCardDriver.SCARD_S_SUCCESS)
                {
                    this.LogError(retCode, "SCardDisconnect");
                    return;
                }
                this._card = IntPtr.Zero;
                Log("Odłączono.");
            }
        }

        /// <summary>
        /// Disconnects any card, then releases the context; a release failure is only logged.
        /// Readers and the PCI pointers are not cleared, but the context is zeroed, so
        /// InitializeReaders has to run again before the next Read.
        /// </summary>
        public void Dispose()
        {
            DisconnectSCard();

            Log("SCardReleaseContext");
            int retCode = global::SCReader.Protocols.SmatrCardDriver.SCardReleaseContext(this._cardContext);
            this._cardContext = IntPtr.Zero;

            if(retCode != global::SCReader.Protocols.SmatrCardDriver.SCARD_S_SUCCESS)
            {
                LogError(retCode, "SCardReleaseContext");
            }
            Log("Disposed.");
        }

        /// <summary>
        /// Parses raw EF_Application_Identification bytes into counts for
        /// ActualizeDriverFilesToReadSize. CreateStructureMembers runs before Parse, and Parse
        /// takes the buffer by ref, so it may replace this method's local reference. Null input
        /// returns null and only logs.
        /// </summary>
        private DriverCardApplicationIdentification ExtractApplicationIdentification(byte[] buffer)
        {
            Log("ExtractApplicationIdentification.");
            if(buffer == null)
            {
                Log("ExtractApplicationIdentification - pusty bufor.");
                return null;
            }
            DriverCardApplicationIdentification retVal = new DriverCardApplicationIdentification();
            retVal.CreateStructureMembers();
            var parsedCnt = retVal.Parse(ref buffer);
            Log("ExtractApplicationIdentification. Sparsowano: " + parsedCnt);
            return retVal;
        }

        /// <summary>
        /// Second-generation counterpart of ExtractApplicationIdentification, with the same order
        /// of CreateStructureMembers then Parse and the same null result for a null buffer.
        /// </summary>
        private DriverCardApplicationIdentificationSecondGen ExtractApplicationIdentificationSecondGen(byte[] buffer)
        {
            Log("DriverCardApplicationIdentificationSecondGen.");
            if (buffer == null)
            {
                Log("DriverCardApplicationIdentificationSecondGen - pusty bufor.");
                return null;
            }
            DriverCardApplicationIdentificationSecondGen retVal = new DriverCardApplicationIdentificationSecondGen();
            retVal.CreateStructureMembers();
            var parsedCnt = retVal.Parse(ref buffer);
            Log("DriverCardApplicationIdentificationSecondGen. Sparsowano: " + parsedCnt);
            return retVal;
        }

        /// <summary>
        /// Parses EF_Identification bytes into the value Read stores in CardIdentification; a null
        /// buffer returns null.
        /// </summary>
        private CardIdentification ExtractIdentification(byte[] buffer)
        {
            Log("ExtractIdentification.");
            if(buffer == null)
            {
                Log("ExtractIdentification - pusty bufor.");
                return null;
            }
            CardIdentification retVal = new CardIdentification();
            retVal.CreateStructureMembers();
            var parsedCnt = retVal.Parse(ref buffer);
            Log("ExtractIdentification. Sparsowano: " + parsedCnt);
            return retVal;
        }

        /// <summary>
        /// When SmatrCardDriver.StandIn is set, its GetPci result for T0 is returned and
        /// Winscard.dll is not touched. Otherwise the address of the g_rgSCardT0Pci export is
        /// looked up and returned for Read to pass to SmartCardProtocol.
        /// </summary>
        private IntPtr GetPciT0()
        {
            if (global::SCReader.Protocols.SmatrCardDriver.StandIn != null) return global::SCReader.Protocols.SmatrCardDriver.StandIn.GetPci(global::SCReader.Protocols.SmatrCardDriver.SCARD_PROTOCOL_T0);
            IntPtr handle = LoadLibrary("Winscard.dll");
            IntPtr hFunction = GetProcAddress(handle, "g_rgSCardT0Pci");
            FreeLibrary(handle);
            return hFunction;
        }
        /// <summary>
        /// Same lookup as GetPciT0, using the T1 export and the T1 protocol constant.
        /// </summary>
        private IntPtr GetPciT1()
        {
            if (global::SCReader.Protocols.SmatrCardDriver.StandIn != null) return global::SCReader.Protocols.SmatrCardDriver.StandIn.GetPci(global::SCReader.Protocols.SmatrCardDriver.SCARD_PROTOCOL_T1);
            IntPtr handle = LoadLibrary("Winscard.dll");
            IntPtr hFunction = GetProcAddress(handle, "g_rgSCardT1Pci");
            FreeLibrary(handle);
            return hFunction;
        }

        /// <summary>
        /// Splits a zero-separated byte list of nStringSize bytes into strings. For "A\0B\0\0" with
        /// size 5, it visits indexes 0 to 3: 'A', then zero adds "A", then 'B', then zero adds "B".
        /// The final terminator is skipped.
        /// </summary>
        private ArrayList GetArray(IntPtr str, int nStringSize)
        {
            var resultValues = new ArrayList();
            var sb = new StringBuilder();
            for (int i = 0; i != nStringSize - 1; i++)
            {
                Byte b = Marshal.ReadByte(str, i);
                if (b == 0)
                {
                    resultValues.Add(sb.ToString());
                    sb.Length = 0;
                }
                else
                {
                    // Each byte is cast straight to char, so bytes map to code points 0–255
                    // without any codepage conversion.
                    sb.Append((char)b);
                }
            }
            return resultValues;
        }

        /// <summary>
        /// Built anew on each call, so every Read starts from these sizes. Five of them equal what
        /// ActualizeDriverFilesToReadSize gives for activityStructureLength 13776, 12 events and 24
        /// faults per type, 200 vehicle records and 112 place records; for example, 12*24*6 = 1728
        /// and 200*31+2 = 6202.
        /// </summary>
        private Dictionary<global::SCReader.Structures.FIDs, global::SCReader.Structures.DriverCardFileInfo> GetDriverFilesToRead()
        {
            Dictionary<global::SCReader.Structures.FIDs, global::SCReader.Structures.DriverCardFileInfo> retVal = new Dictionary<global::SCReader.Structures.FIDs, global::SCReader.Structures.DriverCardFileInfo>()
                {
                    {global::SCReader.Structures.FIDs.EF_ICC, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_ICC, 25, false, 0, false)},
                    {global::SCReader.Structures.FIDs.EF_IC, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_IC, 8, false, 0, false)},
                    {global::SCReader.Structures.FIDs.EF_Card_Certificate, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Card_Certificate, 194, false, 0, false)},
                    {global::SCReader.Structures.FIDs.EF_SignCertificate, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_SignCertificate, 194, false, 0, false)},
                    {global::SCReader.Structures.FIDs.EF_CA_Certificate, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_CA_Certificate, 194, false, 0, false)},
                    {global::SCReader.Structures.FIDs.EF_Application_Identification, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Application_Identification, 10, true, 128, false)},
                    {global::SCReader.Structures.FIDs.EF_Identification, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Identification, 143, true, 128, false)},
                    {global::SCReader.Structures.FIDs.EF_Card_Download, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Card_Download, 4, true, 128, false)},
                    {global::SCReader.Structures.FIDs.EF_Driving_License_Info, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Driving_License_Info, 53, true, 128, false)},
                    {global::SCReader.Structures.FIDs.EF_Events_Data, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Events_Data, 1728, true, 128, false)},
                    {global::SCReader.Structures.FIDs.EF_Faults_Data, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Faults_Data, 1152, true, 128, false)},
                    {global::SCReader.Structures.FIDs.EF_Driver_Activity_Data, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Driver_Activity_Data, 13780, true, 128, false)},
                    {global::SCReader.Structures.FIDs.EF_Vehicles_Used, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Vehicles_Used, 6202, true, 128, false)},
                    {global::SCReader.Structures.FIDs.EF_Places, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Places, 1121, true, 128, false)},
                    {global::SCReader.Structures.FIDs.EF_Control_Activity_Data, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Control_Activity_Data, 46, true, 128, false)},
                    {global::SCReader.Structures.FIDs.EF_Specific_Conditions, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Specific_Conditions, 280, true, 128, false)},
                };
            return retVal;
        }

        /// <summary>
        /// Holds every key the second-generation branch of Read looks up, including
        /// EF_Link_Certificate, EF_Current_Usage, EF_VehicleUnits_Used and EF_GNSS_Places, which
        /// the first list lacks; a missing key would throw KeyNotFoundException there. The variable
        /// sizes match ActualizeDriverFilesToReadSizeSecondGen for 13776, 12, 24, 200, 112, 200,
        /// 280 and 112; for example, 112*21+2 = 2354.
        /// </summary>
        private Dictionary<global::SCReader.Structures.FIDs, global::SCReader.Structures.DriverCardFileInfo> GetDriverFilesToReadSecondGen()
        {
            Dictionary<global::SCReader.Structures.FIDs, global::SCReader.Structures.DriverCardFileInfo> retVal = new Dictionary<global::SCReader.Structures.FIDs, global::SCReader.Structures.DriverCardFileInfo>()
                {
                    {global::SCReader.Structures.FIDs.EF_ICC, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_ICC, 25, false, 0, true)},
                    {global::SCReader.Structures.FIDs.EF_IC, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_IC, 8, false, 0, true)},
                    {global::SCReader.Structures.FIDs.EF_Application_Identification, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Application_Identification, 17, true, 64, true)},
                    {global::SCReader.Structures.FIDs.EF_Card_Certificate, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Card_Certificate, 204, false, 0, true)},
                    {global::SCReader.Structures.FIDs.EF_SignCertificate, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_SignCertificate, 204, false, 0, true)},
                    {global::SCReader.Structures.FIDs.EF_CA_Certificate, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_CA_Certificate, 204, false, 0, true)},
                    {global::SCReader.Structures.FIDs.EF_Link_Certificate, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Link_Certificate, 204, false, 0, true)},
                    {global::SCReader.Structures.FIDs.EF_Identification, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Identification, 143, true, 64, true)},
                    {global::SCReader.Structures.FIDs.EF_Card_Download, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Card_Download, 4, true, 64, true)},
                    {global::SCReader.Structures.FIDs.EF_Driving_License_Info, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Driving_License_Info, 53, true, 64, true)},
                    {global::SCReader.Structures.FIDs.EF_Events_Data, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Events_Data, 3168, true, 64, true)},
                    {global::SCReader.Structures.FIDs.EF_Faults_Data, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Faults_Data, 1152, true, 64, true)},
                    {global::SCReader.Structures.FIDs.EF_Driver_Activity_Data, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Driver_Activity_Data, 13780, true, 64, true)},
                    {global::SCReader.Structures.FIDs.EF_Vehicles_Used, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Vehicles_Used, 9602, true, 64, true)},
                    {global::SCReader.Structures.FIDs.EF_Places, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Places, 2354, true, 64, true)},
                    {global::SCReader.Structures.FIDs.EF_Current_Usage, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Current_Usage, 19, true, 64, true)},
                    {global::SCReader.Structures.FIDs.EF_Control_Activity_Data, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Control_Activity_Data, 46, true, 64, true)},
                    {global::SCReader.Structures.FIDs.EF_Specific_Conditions, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_Specific_Conditions, 562, true, 64, true)},
                    {global::SCReader.Structures.FIDs.EF_VehicleUnits_Used, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_VehicleUnits_Used, 2002, true, 64, true)},
                    {global::SCReader.Structures.FIDs.EF_GNSS_Places, new global::SCReader.Structures.DriverCardFileInfo(global::SCReader.Structures.FIDs.EF_GNSS_Places, 5042, true, 64, true)},
                };
            return retVal;
        }

        /// <summary>
        /// Overwrites FileLen of five variable-length files from counts read off the card; every
        /// other entry keeps its default, and a null appInfo leaves all of them unchanged. For
        /// example, noOfCardVehicleRecords of 100 gives 100*31+2 = 3102 bytes for EF_Vehicles_Used,
        /// and activityStructureLength of 13776 gives 13780.
        /// </summary>
        private void ActualizeDriverFilesToReadSize(Dictionary<global::SCReader.Structures.FIDs, global::SCReader.Structures.DriverCardFileInfo> filesToRead, DriverCardApplicationIdentification appInfo)
        {
            if(appInfo == null)
                return;
            // DriverActivityData
            filesToRead[global::SCReader.Structures.FIDs.EF_Driver_Activity_Data].FileLen = (Int32)appInfo.activityStructureLength + 4;

            // EventsData
            filesToRead[global::SCReader.Structures.FIDs.EF_Events_Data].FileLen = (int)appInfo.noOfEventsPerType * 24 * 6;

            // FaultsData
            filesToRead[global::SCReader.Structures.FIDs.EF_Faults_Data].FileLen = (int)appInfo.noOfFaultsPerType * 24 * 2;

            // VehiclesUsed
            filesToRead[global::SCReader.Structures.FIDs.EF_Vehicles_Used].FileLen = (int)appInfo.noOfCardVehicleRecords * 31 + 2;

            // Places
            filesToRead[global::SCReader.Structures.FIDs.EF_Places].FileLen = (int)appInfo.noOfCardPlaceRecords * 10 + 1;
        }

        /// <summary>
        /// Same approach with second-generation multipliers and three more files; EF_Current_Usage
        /// and EF_Control_Activity_Data keep their defaults. For example, noOfEventsPerType of 12
        /// gives 12*24*11 = 3168, and noOfGNSSCDRecords of 280 gives 280*18+2 = 5042.
        /// </summary>
        private void ActualizeDriverFilesToReadSizeSecondGen(Dictionary<global::SCReader.Structures.FIDs, global::SCReader.Structures.DriverCardFileInfo> filesToRead, DriverCardApplicationIdentificationSecondGen appInfo)
        {
            if(appInfo == null)
                return;
            // DriverActivityData
            filesToRead[global::SCReader.Structures.FIDs.EF_Driver_Activity_Data].FileLen = (Int32)appInfo.activityStructureLength + 4;

            // EventsData
            filesToRead[global::SCReader.Structures.FIDs.EF_Events_Data].FileLen = (int)appInfo.noOfEventsPerType * 24 * 11;

            // FaultsData
            filesToRead[global::SCReader.Structures.FIDs.EF_Faults_Data].FileLen = (int)appInfo.noOfFaultsPerType * 24 * 2;

            // VehiclesUsed
            filesToRead[global::SCReader.Structures.FIDs.EF_Vehicles_Used].FileLen = (int)appInfo.noOfCardVehicleRecords * 48 + 2;

            // noOfCardPlaceRecords
            filesToRead[global::SCReader.Structures.FIDs.EF_Places].FileLen = (int)appInfo.noOfCardPlaceRecords * 21 + 2;

            // noOfCardVehicleUnitRecords
            filesToRead[global::SCReader.Structures.FIDs.EF_VehicleUnits_Used].FileLen = (int)appInfo.noOfCardVehicleUnitRecords * 10 + 2;

            // noOfGNSSCDRecords
            filesToRead[global::SCReader.Structures.FIDs.EF_GNSS_Places].FileLen = (int)appInfo.noOfGNSSCDRecords * 18 + 2;

            // noOfSpecificConditionsRecords
            filesToRead[global::SCReader.Structures.FIDs.EF_Specific_Conditions].FileLen = (int)appInfo.noOfSpecificConditionsRecords * 5 + 2;
        }

        /// <summary>
        /// Debug-level trace used throughout; it is skipped silently when no Logger is set.
        /// </summary>
        private void Log(string message)
        {
            if(Logger != null)
            {
                Logger.Debug(message);
            }
        }
        /// <summary>
        /// The logged text is the SmatrCardDriver.GetScardErrMsg message for the code followed by
        /// the function name; nothing is logged when Logger is null.
        /// </summary>
        private void LogError(Int32 nErrCode, string additionalDescription)
        {
            if(Logger != null)
            {
                string msg = global::SCReader.Protocols.SmatrCardDriver.GetScardErrMsg(nErrCode);
                msg += " Funkcja:" + additionalDescription;
                Logger.Error(msg);
            }
        }
        /// <summary>
        /// Always throws after logging, and the exception carries both the message with the
        /// function name and the numeric code for callers to inspect.
        /// </summary>
        private void ThrowErrorException(Int32 nErrCode, string additionalDescription)
        {
            LogError(nErrCode, additionalDescription);
            throw new SmartCardDriverException(global::SCReader.Protocols.SmatrCardDriver.GetScardErrMsg(nErrCode) + " :" + additionalDescription, nErrCode);
        }
    }
}
