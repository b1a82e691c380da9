/*
 * Exposes PC/SC smart card calls as static methods that each send the call to one of two back
 * ends: the winscard.dll entry points in Native, or the CardImageReader held in StandIn. The
 * static constructor makes the choice once and stores it in a readonly field, so every call in the
 * process takes the same path. Callers get the same handles, reference parameters and int result
 * codes either way. GetScardErrMsg turns a result code into a message. SCardGetStatusChange is the
 * one wrapper that reshapes its arguments, because the reader takes plain arrays rather than the
 * marshalled state structs.
 */
using System;
using System.Configuration;
using System.Runtime.InteropServices;
using PcscCardReader;

namespace SCReader.Protocols
{
    /// <summary>
    /// PC/SC calls (winscard.dll, ANSI forms). When the setting SmartCardDriver (appSettings, else the
    /// environment variable of that name) names a card image file, the calls go to the card reader
    /// stand-in (stubs/PcscCardReader) holding that card instead.
    /// </summary>
    public static class SmatrCardDriver
    {
        public const int SCARD_S_SUCCESS = 0;
        public const int SCARD_SCOPE_SYSTEM = 2;
        public const int SCARD_SHARE_EXCLUSIVE = 1;
        public const int SCARD_LEAVE_CARD = 0;
        public const int SCARD_PROTOCOL_T0 = 1;
        public const int SCARD_PROTOCOL_T1 = 2;
        /// <summary>
        /// The state values are uint so they match the state fields of SCard_ReaderState.
        /// </summary>
        public const uint SCARD_STATE_UNAWARE = 0;
        public const uint SCARD_STATE_CHANGED = 2;
        public const uint SCARD_STATE_PRESENT = 0x20;
        /// <summary>
        /// These codes are above int.MaxValue, so unchecked casts store them as the negative ints
        /// the calls return, and results can be compared directly with these constants.
        /// </summary>
        public const int SCARD_E_NO_READERS_AVAILABLE = unchecked((int)0x8010002E);
        public const int SCARD_E_COMM_DATA_LOST = unchecked((int)0x8010002F);
        public const int SCARD_W_UNRESPONSIVE_CARD = unchecked((int)0x80100066);
        public const int SCARD_W_REMOVED_CARD = unchecked((int)0x80100069);

        /// <summary>
        /// Null means every call goes to winscard.dll.
        /// </summary>
        internal static readonly CardImageReader StandIn;

        static SmatrCardDriver()
        {
            // The appSettings value wins. The environment variable is read only when the key is
            // missing, so an empty appSettings value does not fall back to it.
            var setting = ConfigurationManager.AppSettings["SmartCardDriver"] ?? Environment.GetEnvironmentVariable("SmartCardDriver");
            // An empty value or "winscard" keeps the native calls; any other value is passed to
            // CardImageReader as the card image file path.
            if (!string.IsNullOrEmpty(setting) && setting != "winscard")
                StandIn = new CardImageReader(setting);
        }

        /// <summary>
        /// Fields are laid out in declaration order to mirror the native reader state, and the
        /// reader name is marshalled as ANSI to match the A entry points.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct SCard_ReaderState
        {
            public string m_szReader;
            public IntPtr m_pvUserData;
            public uint m_dwCurrentState;
            public uint m_dwEventState;
            public uint m_cbAtr;
            /// <summary>
            /// The ATR bytes are marshalled as a 36-byte array held inline in the struct, not as a
            /// pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
            public byte[] m_rgbAtr;
        }

        /// <summary>
        /// The reserved ints become IntPtr for the native call; the reader receives only the scope
        /// and the context handle.
        /// </summary>
        public static int SCardEstablishContext(int dwScope, int pvReserved1, int pvReserved2, ref IntPtr phContext) =>
            StandIn != null ? StandIn.EstablishContext(dwScope, ref phContext) : Native.SCardEstablishContext(dwScope, (IntPtr)pvReserved1, (IntPtr)pvReserved2, ref phContext);

        public static int SCardReleaseContext(IntPtr hContext) =>
            StandIn != null ? StandIn.ReleaseContext(hContext) : Native.SCardReleaseContext(hContext);

        public static int SCardListReaderGroups(IntPtr hContext, ref IntPtr mszGroups, ref int pcchGroups) =>
            StandIn != null ? StandIn.ListReaderGroups(hContext, ref mszGroups, ref pcchGroups) : Native.SCardListReaderGroupsA(hContext, ref mszGroups, ref pcchGroups);

        public static int SCardListReaders(IntPtr hContext, string mszGroups, ref IntPtr mszReaders, ref int pcchReaders) =>
            StandIn != null ? StandIn.ListReaders(hContext, mszGroups, ref mszReaders, ref pcchReaders) : Native.SCardListReadersA(hContext, mszGroups, ref mszReaders, ref pcchReaders);

        /// <summary>
        /// The two ListReaders overloads differ in buffer handling. This one passes a
        /// caller-supplied buffer pointer and gets the length back as an out uint; the other
        /// exchanges the buffer pointer and length by reference.
        /// </summary>
        public static int SCardListReaders(IntPtr hContext, string mszGroups, IntPtr mszReaders, out uint pcchReaders) =>
            StandIn != null ? StandIn.ListReaders(hContext, mszGroups, mszReaders, out pcchReaders) : Native.SCardListReadersA(hContext, mszGroups, mszReaders, out pcchReaders);

        public static int SCardConnect(IntPtr hContext, string szReader, int dwShareMode, int dwPreferredProtocols, ref IntPtr phCard, ref int pdwActiveProtocol) =>
            StandIn != null ? StandIn.Connect(hContext, szReader, dwShareMode, dwPreferredProtocols, ref phCard, ref pdwActiveProtocol)
                : Native.SCardConnectA(hContext, szReader, dwShareMode, dwPreferredProtocols, ref phCard, ref pdwActiveProtocol);

        public static int SCardReconnect(IntPtr hCard, int dwShareMode, int dwPreferredProtocols, int dwInitialization, ref int pdwActiveProtocol) =>
            StandIn != null ? StandIn.Reconnect(hCard, dwShareMode, dwPreferredProtocols, dwInitialization, ref pdwActiveProtocol)
                : Native.SCardReconnect(hCard, dwShareMode, dwPreferredProtocols, dwInitialization, ref pdwActiveProtocol);

        public static int SCardDisconnect(IntPtr hCard, int dwDisposition) =>
            StandIn != null ? StandIn.Disconnect(hCard, dwDisposition) : Native.SCardDisconnect(hCard, dwDisposition);

        public static int SCardTransmit(IntPtr hCard, IntPtr pioSendPci, byte[] pbSendBuffer, int cbSendLength, IntPtr pioRecvPci, IntPtr pbRecvBuffer, ref int pcbRecvLength) =>
            StandIn != null ? StandIn.Transmit(hCard, pioSendPci, pbSendBuffer, cbSendLength, pioRecvPci, pbRecvBuffer, ref pcbRecvLength)
                : Native.SCardTransmit(hCard, pioSendPci, pbSendBuffer, cbSendLength, pioRecvPci, pbRecvBuffer, ref pcbRecvLength);

        /// <summary>
        /// Rebuilds the reader state structs as parallel arrays for the reader and copies its
        /// results back afterwards.
        /// </summary>
        public static int SCardGetStatusChange(IntPtr hContext, int dwTimeout, SCard_ReaderState[] rgReaderStates, int cReaders)
        {
            if (StandIn == null)
                return Native.SCardGetStatusChangeA(hContext, dwTimeout, rgReaderStates, cReaders);
            var readers = new string[cReaders];
            var current = new uint[cReaders];
            var events = new uint[cReaders];
            // cReaders must not exceed rgReaderStates.Length, or indexing throws before the reader
            // is called.
            for (var i = 0; i < cReaders; i++)
            {
                readers[i] = rgReaderStates[i].m_szReader;
                current[i] = rgReaderStates[i].m_dwCurrentState;
            }
            var result = StandIn.GetStatusChange(hContext, dwTimeout, readers, current, events);
            // Only m_dwEventState is written back on this path, so m_cbAtr and m_rgbAtr keep
            // whatever the caller put there.
            for (var i = 0; i < cReaders; i++)
                rgReaderStates[i].m_dwEventState = events[i];
            return result;
        }

        public static string GetScardErrMsg(int errorCode)
        {
            // The unchecked cast to uint lets the case labels be written as the hex codes.
            switch (unchecked((uint)errorCode))
            {
                case 0x00000000: return "Operacja zakończona powodzeniem.";
                case 0x80100001: return "Wewnętrzny błąd podsystemu kart.";
                case 0x80100002: return "Operacja została anulowana.";
                case 0x80100003: return "Nieprawidłowy uchwyt.";
                case 0x80100004: return "Nieprawidłowy parametr.";
                case 0x80100008: return "Za mały bufor na dane.";
                case 0x80100009: return "Nieznany czytnik.";
                case 0x8010000A: return "Upłynął limit czasu.";
                case 0x8010000B: return "Karta jest używana przez inną aplikację.";
                case 0x8010000C: return "Brak karty w czytniku.";
                case 0x8010000F: return "Protokół karty niezgodny z żądanym.";
                case 0x80100011: return "Nieprawidłowa wartość parametru.";
                case 0x8010001D: return "Usługa kart inteligentnych nie działa.";
                case 0x8010002E: return "Brak podłączonych czytników kart.";
                case 0x8010002F: return "Utracono dane w komunikacji z kartą.";
                case 0x80100066: return "Karta nie odpowiada (nieprawidłowo włożona karta).";
                case 0x80100069: return "Karta została wyjęta z czytnika.";
                // Example: unlisted code 0x80100012 arrives as the int -2146435054, and the X8
                // format prints its two's-complement form, 80100012.
                default: return string.Format("Błąd PC/SC 0x{0:X8}.", errorCode);
            }
        }

        /// <summary>
        /// Entry points that take strings are named with the A suffix so the ANSI forms are used;
        /// calls without strings use the base names.
        /// </summary>
        private static class Native
        {
            [DllImport("winscard.dll")]
            public static extern int SCardEstablishContext(int dwScope, IntPtr pvReserved1, IntPtr pvReserved2, ref IntPtr phContext);

            [DllImport("winscard.dll")]
            public static extern int SCardReleaseContext(IntPtr hContext);

            [DllImport("winscard.dll")]
            public static extern int SCardListReaderGroupsA(IntPtr hContext, ref IntPtr mszGroups, ref int pcchGroups);

            [DllImport("winscard.dll", CharSet = CharSet.Ansi)]
            public static extern int SCardListReadersA(IntPtr hContext, string mszGroups, ref IntPtr mszReaders, ref int pcchReaders);

            [DllImport("winscard.dll", CharSet = CharSet.Ansi)]
            public static extern int SCardListReadersA(IntPtr hContext, string mszGroups, IntPtr mszReaders, out uint pcchReaders);

            [DllImport("winscard.dll", CharSet = CharSet.Ansi)]
            public static extern int SCardConnectA(IntPtr hContext, string szReader, int dwShareMode, int dwPreferredProtocols, ref IntPtr phCard, ref int pdwActiveProtocol);

            [DllImport("winscard.dll")]
            public static extern int SCardReconnect(IntPtr hCard, int dwShareMode, int dwPreferredProtocols, int dwInitialization, ref int pdwActiveProtocol);

            [DllImport("winscard.dll")]
            public static extern int SCardDisconnect(IntPtr hCard, int dwDisposition);

            [DllImport("winscard.dll")]
            public static extern int SCardTransmit(IntPtr hCard, IntPtr pioSendPci, byte[] pbSendBuffer, int cbSendLength, IntPtr pioRecvPci, IntPtr pbRecvBuffer, ref int pcbRecvLength);

            /// <summary>
            /// [In, Out] copies the updated structs back into the caller's array after the call.
            /// </summary>
            [DllImport("winscard.dll", CharSet = CharSet.Ansi)]
            public static extern int SCardGetStatusChangeA(IntPtr hContext, int dwTimeout, [In, Out] SCard_ReaderState[] rgReaderStates, int cReaders);
        }
    }
}
