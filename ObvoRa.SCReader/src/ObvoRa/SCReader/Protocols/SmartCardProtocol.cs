/*
 * Sends ISO 7816 APDUs to a card through SCardTransmit and turns the returned status words into
 * results, nulls or exceptions. Every card command goes through one private execute method. It
 * first checks a stop flag set by TerminateReading, then transmits and splits the reply into data
 * and a two-byte status word. Callers select an application DF (SC_SelectTachoApplicationDF or its
 * SecondGen variant) before reading or updating files. A file read selects by FID, optionally
 * sends a hash command, reads in chunks while raising progress events, then fetches the hash. Read
 * results can be appended to a MemoryStream as FID/tag/length/data records.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using log4net;
using SCReader.Exceptions;
using SCReader.Protocols;
using SCReader.Structures;
using ObvoRa.SCReader.Exceptions;

namespace ObvoRa.SCReader.Protocols
{
    public class SmartCardProtocol
    {
        /// <summary>
        /// Status value 0 marks a stop requested through TerminateReading; GetSWString gives it its
        /// own message and callers see it as the ErrorCode of SmartCardProtocolException.
        /// </summary>
        public const int SmartCardProtocolReadTerminating = 0;
        /// <summary>
        /// Capacity of the unmanaged receive buffer in SC_Execute, including the two status bytes,
        /// which is why reads ask for at most 253 data bytes.
        /// </summary>
        private const int MaxbufferReceived = 255;
        /// <summary>
        /// Card handle and protocol control info are passed unchanged to every SCardTransmit call;
        /// this class never releases either.
        /// </summary>
        private readonly IntPtr _card;
        private readonly IntPtr _sendPci;
        /// <summary>
        /// Set by TerminateReading and cleared by the next command attempt, which then throws
        /// instead of transmitting.
        /// </summary>
        private bool _terminateReading;

        public SmartCardProtocol(IntPtr cardHandle, IntPtr sendPci)
        {
            _card = cardHandle;
            _sendPci = sendPci;
        }

        public ILog Logger { get; set; }

        /// <summary>
        /// Does not interrupt a transmit in progress; the stop takes effect at the next command, so
        /// a chunked read ends between chunks.
        /// </summary>
        public void TerminateReading()
        {
            _terminateReading = true;
        }

        public event ReadFileProgress ReadProgressEvent;

        /// <summary>
        ///     Funkcja wysyła plik do karty do aktualnego obszaru ( musi być najpierw wysłane SC_SelectTachoApplicationDF).
        /// </summary>
        /// <param name="buf">Buf.</param>
        public bool SC_UpdateCurrentFileEF(byte[] buf)
        {
            Log("SC_UpdateCurrentFileEF");
            // Writes buf starting at offset 0 of the currently selected file (P1-P2 are zero),
            // behind an UPDATE BINARY header whose Lc byte is the low byte of buf.Length.
            ushort sw = 0;

            // update apducommand
            byte[] updateApdu = { 0x00, 0xD6, 0x00, 0x00, (byte)(buf.Length & 0xFF) };
            // dlugosc appendu liczona jest przez sterownik kanału
            var toSendApdu = new byte[updateApdu.Length + buf.Length];
            updateApdu.CopyTo(toSendApdu, 0);
            buf.CopyTo(toSendApdu, updateApdu.Length);

            SC_Execute(toSendApdu, out sw);
            // Only exactly 0x9000 or 0x6100 count as success; any other status throws, so the
            // method either returns true or throws and never returns false.
            if (sw != 0x9000 && sw != 0x6100)
            {
                ThrowSmartCardProtocolException(sw);
            }

            return true;
        }

        /// <summary>
        /// Reads fileLen bytes of the EF with the given FID. Returns null if selection, the hash
        /// command or the final hash fetch fails, but throws SmartCardProtocolException on a failed
        /// read chunk and SmartCardDriverException on a transmit error. hash stays null unless
        /// computeHash is set.
        /// </summary>
        public byte[] SC_ReadFileEF(FIDs FID, int fileLen, bool computeHash, byte hashSize, out byte[] hash)
        {
            Log("SC_ReadFileEF");

            hash = null;

            ushort sw = 0;

            // The result is sized by the caller's fileLen, not by the file's size on the card.
            var res = new byte[fileLen];

            // select
            byte[] selectApdu = { 0x00, 0xA4, 0x02, 0x0C, 0x02, (byte)(((ushort)FID & 0xFF00) >> 8), (byte)((ushort)FID & 0x0FF) };

            // spróbujmy nawet kilka razy gdyby nie udało się za pierwszym razem

            for (int jj = 3; jj != 0; jj--)
            {
                // Select by file identifier, FID sent high byte first; P2 0x0C asks for no
                // response data. Up to three tries, with a 200 ms pause after each failure, the
                // last one included.
                SC_Execute(selectApdu, out sw);
                if (sw == 0x9000)
                {
                    break;
                }

                Thread.Sleep(200);

            }
            // After three failed selects sw holds the last status; the failure is reported as
            // null, not thrown.
            if (sw != 0x9000)
            {
                return null;
            }

            // jeżeli liczymy haszo to wykonaj komendę
            if (computeHash)
            {
                // Sent after selection and before any read, only when a hash is requested; a
                // status other than 0x9000 aborts with null before reading.
                byte[] hashApdu = { 0x80, 0x2A, 0x90, 0x00 };
                SC_Execute(hashApdu, out sw);
                if (sw != 0x9000)
                {
                    return null;
                }
            }

            int currentOffset = 0;
            // totalReadLength keeps the original size for progress reports, because fileLen is
            // consumed as the remaining count.
            int totalReadLength = fileLen;
            // Each read asks for at most 2 bytes less than the 255-byte receive buffer. Example, fileLen
            // 600: chunks of 253, 253, 94 at offsets 0, 253, 506.
            int buffersize = Math.Min(MaxbufferReceived - 2, fileLen);
            // The offset goes in P1-P2 high byte first and the chunk size in Le. With fileLen 0
            // the loop never runs and an empty array is returned.
            while (fileLen > 0)
            {
                // format komendy taki jak nizej
                byte[] readApdu = { 0x00, 0xB0, (byte)((currentOffset & 0xFF00) >> 8), (byte)(currentOffset & 0xFF), (byte)(buffersize & 0xFF) };
                var tmp = SC_Execute(readApdu, out sw);
                if (sw != 0x9000 && sw != 0x6100)
                {
                    ThrowSmartCardProtocolException(sw);
                }

                // Copies exactly buffersize bytes from the reply into res at the current offset.
                Array.Copy(tmp, 0, res, currentOffset, buffersize);

                currentOffset += buffersize;
                fileLen -= buffersize;

                // Shrinks the last chunk to what remains; after the final chunk fileLen and
                // buffersize are both 0, which ends the loop.
                if (fileLen < buffersize)
                {
                    buffersize = fileLen;
                }

                // Raised after every chunk; for a 600-byte file the reported progress is 253, 506,
                // then 600 of 600.
                OnReadProgressEvent(FID, totalReadLength, currentOffset);

            }

            if (computeHash)
            {
                // Fetches the hash with Le set to hashSize, and the reply data becomes hash. A bad
                // status here discards the file already read and returns null.
                byte[] res2 = { 0x00, 0x2A, 0x9E, 0x9A, hashSize };
                hash = SC_Execute(res2, out sw);
                if (sw != 0x9000)
                {
                    return null;
                }
            }

            return res;
        }

        /// <summary>
        /// Selects an application by name (P1 0x04) with no response data. Returns false instead of
        /// throwing on any status other than 0x9000 or 0x6100; only transmit errors throw.
        /// </summary>
        public bool SC_SelectTachoApplicationDF()
        {
            Log("SC_SelectTachoApplicationDF");

            ushort sw = 0;

            byte[] selTachoDf = { 0x00, 0xA4, 0x04, 0x0C, 0x06, 0xFF, 0x54, 0x41, 0x43, 0x48, 0x4F };

            SC_Execute(selTachoDf, out sw);

            if (sw != 0x9000 && sw != 0x6100)
            {
                // cos poszlo nie tak...
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same as SC_SelectTachoApplicationDF except for the application identifier bytes.
        /// </summary>
        public bool SC_SelectTachoApplicationDFSecondGen()
        {
            Log("SC_SelectTachoApplicationDFSecondGen");

            ushort sw = 0;

            byte[] selTachoDf = { 0x00, 0xA4, 0x04, 0x0C, 0x06, 0xFF, 0x53, 0x4D, 0x52, 0x44, 0x54 };

            SC_Execute(selTachoDf, out sw);

            if (sw != 0x9000 && sw != 0x6100)
            {
                // cos poszlo nie tak...
                return false;
            }

            return true;
        }

        /// <summary>
        /// Single path for every card command: checks the stop flag, transmits through
        /// SCardTransmit into a 255-byte unmanaged buffer, and splits the reply into data and
        /// status word. Example: a reply 01 02 90 00 gives resultLength 4, data {01, 02} and sw
        /// 0x9000.
        /// </summary>
        private byte[] SC_Execute(byte[] command, out ushort sw)
        {
            Log("SC_Execute");

            // sprawdz czy nie przerwano odczytu
            IsTerminateReading();

            sw = 0xFFFF;

            // On input this is the buffer capacity; SCardTransmit overwrites it with the number of
            // bytes received, status bytes included.
            int resultLength = MaxbufferReceived;
            var pbRecv = Marshal.AllocCoTaskMem(resultLength);
            var rpci = IntPtr.Zero;

            Log("SCardTransmit");
            int rv = SmatrCardDriver.SCardTransmit(_card, _sendPci, command, command.Length, rpci, pbRecv, ref resultLength);
            // On failure the buffer is freed before throwing, with the driver's error text and
            // code carried in SmartCardDriverException.
            if (rv != SmatrCardDriver.SCARD_S_SUCCESS)
            {
                Marshal.FreeCoTaskMem(pbRecv);
                Marshal.FreeCoTaskMem(rpci);
                throw new SmartCardDriverException(SmatrCardDriver.GetScardErrMsg(rv) + " :SCardTransmit", rv);
            }

            var res = new byte[resultLength - 2];
            for (int j = 0; j != resultLength - 2; j++)
            {
                res[j] = Marshal.ReadByte(pbRecv, j);
            }

            // SW1 is the byte at resultLength-2 and SW2 the last byte, combined as SW1*256+SW2.
            sw = (ushort)((((ushort)Marshal.ReadByte(pbRecv, (resultLength - 2))) << 8) + Marshal.ReadByte(pbRecv, (resultLength - 1)));

            Marshal.FreeCoTaskMem(pbRecv);
            Marshal.FreeCoTaskMem(rpci);

            return res;
        }

        /// <summary>
        /// Clears the flag before throwing, so one TerminateReading stops one command and later
        /// calls transmit normally.
        /// </summary>
        private void IsTerminateReading()
        {
            if (_terminateReading)
            {
                _terminateReading = false;
                ThrowSmartCardProtocolException(SmartCardProtocolReadTerminating);
            }
        }

        #region Exceptions

        private void ThrowSmartCardProtocolException(ushort sw)
        {
            throw new SmartCardProtocolException(GetSWString(sw), sw);
        }

        /// <summary>
        /// Fixed codes come from the switch. The range checks after it override the default for
        /// 0x61XX, 0x63CX and 0x6CXX and insert the low bits: 0x63C2 reports 2 PIN tries left, and
        /// 0x6C10 gives exact length 16.
        /// </summary>
        private string GetSWString(ushort sw)
        {
            string res = "Nieznany błąd protokołu T0.";

            switch (sw)
            {
                case SmartCardProtocolReadTerminating:
                    res = "Wymuszone przerwanie odczytu.";
                    break;
                case 0x9000:
                    res = "OK";
                    break;
                case 0x6281:
                    res = "Przetważanie - ostrzeżenie. Część zwracanych danych może być uszkodzona.";
                    break;
                case 0x6400:
                    res = "Błąd wykonania - Stan pamięci nieulotnej bez zmian. Błąd integralności.";
                    break;
                case 0x6500:
                    res = "Błąd wykonania - Stan pamięci nieulotnej zmieniony.";
                    break;
                case 0x6581:
                    res = "Błąd wykonania - Stan pamięci nieulotnej zmieniony - uszkodzona pamięć.";
                    break;
                case 0x6688:
                    res = "Błąd zabezpieczenia: nieprawidłowa kryptograficzna suma kontrolna (w czasie bezpiecznej wymiany komunikatów) lub nieprawidłowy certyfikat (w czasie weryfikacji certyfikatu), lub nieprawidłowy kryptogram (w czasie zewnętrznego uwierzytelnienia) lub nieprawidłowy podpis (w czasie weryfikacji podpisu).";
                    break;
                case 0x6700:
                    res = "Nieprawidłowa długość (nieprawidłowe Lc lub Le)";
                    break;
                case 0x6900:
                    res = "Niedozwolone polecenie (brak dostępnej odpowiedzi w T=0)";
                    break;
                case 0x6982:
                    res = "Niespełniony stan zabezpieczenia";
                    break;
                case 0x6983:
                    res = "Metoda uwierzytelnienia zablokowana";
                    break;
                case 0x6985:
                    res = "Warunki użycia niespełnione";
                    break;
                case 0x6986:
                    res = "Polecenie niedozwolone (brak bieżącego EF)";
                    break;
                case 0x6987:
                    res = "Brak oczekiwanych obiektów danych w bezpiecznej wymianie komunikatów";
                    break;
                case 0x6988:
                    res = "Nieprawidłowe obiekty danych w bezpiecznej wmianie komunikatów";
                    break;
                case 0x6A82:
                    res = "Nie znaleziono pliku";
                    break;
                case 0x6A86:
                    res = "Nieprawidłowe parametry P1-P2";
                    break;
                case 0x6A88:
                    res = "Nie znaleziono powołanych danych";
                    break;
                case 0x6B00:
                    res = "Nieprawidłowe parametry (przesunięcie EF)";
                    break;
                case 0x6D00:
                    res = "Kod instrukcji nieobsługiwany lub nieważny";
                    break;
                case 0x6E00:
                    res = "Klasa nieobsługiwana";
                    break;
                case 0x6F00:
                    res = "Inne błędy kontroli";
                    break;
            }

            if ((sw & 0xFF00) == 0x6100)
            {
                res = "OK. Bajtów odpowiedzi: " + (sw & 0xFF);
            }

            if ((sw & 0xFFF0) == 0x63C0)
            {
                res = "Nieprawidłowe CHV (PIN). Pozostało prób: " + (sw & 0xF);
            }

            if ((sw & 0xFF00) == 0x6C00)
            {
                res = "Nieprawidłowa długość. Dokładna długość to " + (sw & 0xFF);
            }

            return res;
        }

        #endregion

        /// <summary>
        /// Reads the event into a local once, so the null check and the call use the same delegate.
        /// </summary>
        protected virtual void OnReadProgressEvent(FIDs fileid, int filesizeinbytes, int alreadyreadbytes)
        {
            ReadFileProgress handler = ReadProgressEvent;
            if (handler != null) handler(fileid, filesizeinbytes, alreadyreadbytes);
        }

        #region Logging

        /// <summary>
        /// Logging is optional; with no Logger set, every Log call does nothing.
        /// </summary>
        private void Log(string message)
        {
            if (Logger != null)
            {
                Logger.Debug(message);
            }
        }

        #endregion

        #region Pokemon

        // przechwyc plik, zwroc jego zawartosc i zapisz w MemoryStream
        public byte[] SaveInTALBEZO(MemoryStream bwriter, DriverCardFileInfo info)
        {
            // Reads the file described by info and appends a record FID(2 bytes)+tag+length(2
            // bytes)+data to bwriter, then a second record with the hash when one was returned.
            // Returns the file body, or null with nothing written if the read returned null.
            var fid = info.FileId;
            int len = info.FileLen;

            bool useHash = info.UseHash;
            byte hashSize = info.HashSize;

            if (Logger != null)
            {
                Logger.Debug("SaveInTALBEZO: " + fid + ", len: " + len);
            }

            // pobierz hash i plik jako byte array
            byte[] hash;

            // Tag bytes picked by offset below: 0 marks a first-generation body, 1 its hash, 2 a
            // second-generation body, 3 its hash.
            byte[] info1 = { 0x00, 0x01, 0x02, 0x03 };

            var fileBody = SC_ReadFileEF(fid, len, useHash, hashSize, out hash);


            if (fileBody == null)
            {
                return null;
            }


            // struktura ->    FID+0x00+FILELEN+FILE
            // jeżeli hash istnieje, to appendujemy ->    FID+0x01+HASHLEN+HASH

            bwriter.Write(GetBytes((ushort)fid), 0, Marshal.SizeOf(typeof(ushort)));
            bwriter.Write(info1, info.IsSecondGen ? 2 : 0, 1);
            // Lengths and FIDs are written as 16-bit big-endian values;
            // Marshal.SizeOf(typeof(ushort)) is 2.
            bwriter.Write(GetBytes((ushort)fileBody.Length), 0, Marshal.SizeOf(typeof(ushort)));
            bwriter.Write(fileBody, 0, fileBody.Length);

            // Past the null check above, hash is non-null only when info.UseHash was set and the
            // hash fetch succeeded.
            if (hash != null)
            {
                bwriter.Write(GetBytes((ushort)fid), 0, Marshal.SizeOf(typeof(ushort)));
                bwriter.Write(info1, info.IsSecondGen ? 3 : 1, 1);
                bwriter.Write(GetBytes((ushort)hash.Length), 0, Marshal.SizeOf(typeof(ushort)));
                bwriter.Write(hash, 0, hash.Length);
            }

            return fileBody;
        }

        // zapisuje zawartosc bufora w streamie
        public void SaveInTALBEZO(byte[] buf, MemoryStream bwriter, DriverCardFileInfo info)
        {
            // Writes only a body record for an already read buffer, in the same layout as the
            // reading overload. It never writes a hash record, and a null buf writes nothing.
            var fid = info.FileId;

            if (buf == null)
            {
                // nie udalo się odczytac pliku
                return;
            }

            byte[] info1 = { 0x00, 0x01, 0x02, 0x03 };

            bwriter.Write(GetBytes((ushort)fid), 0, Marshal.SizeOf(typeof(ushort)));
            bwriter.Write(info1, info.IsSecondGen ? 2 : 0, 1);
            bwriter.Write(GetBytes((ushort)buf.Length), 0, Marshal.SizeOf(typeof(ushort)));
            bwriter.Write(buf, 0, buf.Length);
        }

        /// <summary>
        /// Big-endian split of a 16-bit value: 0x0501 gives {0x05, 0x01}.
        /// </summary>
        private static byte[] GetBytes(ushort val)
        {
            var res = new byte[2];
            res[0] = (byte)((val & 0xFF00) >> 8);
            res[1] = (byte)(val & 0xFF);
            return res;
        }

        #endregion

        /// <summary>
        /// Signature of ReadProgressEvent, raised with the FID, the requested length and the bytes
        /// read so far.
        /// </summary>
        public delegate void ReadFileProgress(FIDs fileID, int fileSizeInBytes, int alreadyReadBytes);
    }
}
