// Stand-in for a PC/SC card reader (winscard.dll) with a tachograph driver card in it, reached through
// SCReader.Protocols.SmatrCardDriver when its setting names a card image. One reader; the card is the card
// image file (a download: records FID | type | length | body): the file there = card inserted. Type 0/1
// records are the files and signatures of the first generation application (FF 'TACHO'), 2/3 those of
// the second (FF 'SMRDT'), EF_ICC and EF_IC lie in the MF. Answers SELECT, READ BINARY, PERFORM HASH,
// COMPUTE SIGNATURE (the file's signature from the image) and UPDATE BINARY (written back to the image).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace PcscCardReader
{
    public class CardImageReader
    {
        public const string ReaderName = "ObvoRa Card Image Reader 0";
        private const string Group = "SCard$DefaultReaders";
        private const int Ok = 0, AutoAllocate = -1, InvalidHandle = unchecked((int)0x80100003), InvalidParameter = unchecked((int)0x80100004),
            InsufficientBuffer = unchecked((int)0x80100008), UnknownReader = unchecked((int)0x80100009), Timeout = unchecked((int)0x8010000A),
            SharingViolation = unchecked((int)0x8010000B), ProtoMismatch = unchecked((int)0x8010000F), InvalidValue = unchecked((int)0x80100011),
            UnresponsiveCard = unchecked((int)0x80100066), RemovedCard = unchecked((int)0x80100069);
        private const uint StateChanged = 2, StateEmpty = 0x10, StatePresent = 0x20;
        private const string Mf = "MF", Tacho = "FF544143484F", Smrdt = "FF534D524454";

        private readonly string _imagePath;
        private readonly object _lock = new object();
        private readonly HashSet<IntPtr> _contexts = new HashSet<IntPtr>();
        private readonly IntPtr[] _pci = new IntPtr[3];
        private int _lastHandle;
        private IntPtr _card;
        private Card _session;

        /// <summary>imagePath: the card image file; while it is missing the reader is empty.</summary>
        public CardImageReader(string imagePath)
        {
            _imagePath = Path.GetFullPath(imagePath);
            for (var p = 1; p <= 2; p++)
            {
                _pci[p] = Marshal.AllocHGlobal(8);
                Marshal.WriteInt32(_pci[p], 0, p);
                Marshal.WriteInt32(_pci[p], 4, 8);
            }
        }

        /// <summary>The SCARD_IO_REQUEST of a protocol (1 = T=0, 2 = T=1), as winscard exports g_rgSCardT0Pci/T1Pci.</summary>
        public IntPtr GetPci(int protocol) => _pci[protocol];

        public int EstablishContext(int scope, ref IntPtr context)
        {
            if (scope != 0 && scope != 2) return InvalidValue;
            lock (_lock) _contexts.Add(context = new IntPtr(++_lastHandle));
            return Ok;
        }

        public int ReleaseContext(IntPtr context)
        {
            lock (_lock) return _contexts.Remove(context) ? Ok : InvalidHandle;
        }

        public int ListReaderGroups(IntPtr context, ref IntPtr groups, ref int length) =>
            !Known(context) ? InvalidHandle : MultiString(new[] { Group }, ref groups, ref length);

        /// <summary>
        /// The groups argument is ignored, unlike winscard, which lists only the readers of the
        /// named groups.
        /// </summary>
        public int ListReaders(IntPtr context, string groups, ref IntPtr readers, ref int length) =>
            !Known(context) ? InvalidHandle : MultiString(new[] { ReaderName }, ref readers, ref length);

        public int ListReaders(IntPtr context, string groups, IntPtr readers, out uint length)
        {
            var len = readers == IntPtr.Zero ? 0 : int.MaxValue;
            var result = ListReaders(context, groups, ref readers, ref len);
            length = (uint)len;
            return result;
        }

        public int Connect(IntPtr context, string reader, int share, int protocols, ref IntPtr card, ref int protocol)
        {
            if (!Known(context)) return InvalidHandle;
            if (reader != ReaderName) return UnknownReader;
            lock (_lock)
            {
                // A second Connect fails with a sharing violation whatever the share mode, unlike
                // winscard, which lets several shared connections use one card.
                if (_card != IntPtr.Zero) return SharingViolation;
                var proto = (protocols & 2) != 0 ? 2 : (protocols & 1) != 0 ? 1 : 0;
                if (proto == 0) return ProtoMismatch;
                if (!File.Exists(_imagePath)) return RemovedCard;
                var session = Card.Load(_imagePath);
                if (session == null) return UnresponsiveCard;
                _session = session;
                _session.Protocol = protocol = proto;
                card = _card = new IntPtr(++_lastHandle);
                return Ok;
            }
        }

        public int Reconnect(IntPtr card, int share, int protocols, int initialization, ref int protocol)
        {
            lock (_lock)
            {
                if (card == IntPtr.Zero || card != _card) return InvalidHandle;
                if (!File.Exists(_imagePath)) return RemovedCard;
                // The requested protocols and the initialization are ignored and the session keeps
                // its selected DF and EF, unlike winscard, where a reset or unpower initialization
                // resets the card.
                protocol = _session.Protocol;
                return Ok;
            }
        }

        public int Disconnect(IntPtr card, int disposition)
        {
            lock (_lock)
            {
                if (card == IntPtr.Zero || card != _card) return InvalidHandle;
                // The disposition is ignored, unlike winscard, which leaves, resets, unpowers or
                // ejects the card as asked.
                _card = IntPtr.Zero;
                _session = null;
                return Ok;
            }
        }

        public int Transmit(IntPtr card, IntPtr sendPci, byte[] command, int commandLength, IntPtr recvPci, IntPtr response, ref int responseLength)
        {
            lock (_lock)
            {
                if (card == IntPtr.Zero || card != _card) return InvalidHandle;
                if (sendPci == IntPtr.Zero || command == null || commandLength < 4 || commandLength > command.Length) return InvalidParameter;
                if (Marshal.ReadInt32(sendPci) != _session.Protocol) return ProtoMismatch;
                if (!File.Exists(_imagePath)) return RemovedCard;
                var answer = _session.Execute(command.Take(commandLength).ToArray());
                if (answer.Length > responseLength) return InsufficientBuffer;
                Marshal.Copy(answer, 0, response, answer.Length);
                responseLength = answer.Length;
                return Ok;
            }
        }

        /// <summary>
        /// For each reader: the state seen now (EMPTY or PRESENT), with CHANGED when it differs from the
        /// caller's current state; waits up to timeoutMs (-1: no limit) for a change.
        /// </summary>
        public int GetStatusChange(IntPtr context, int timeoutMs, string[] readers, uint[] currentStates, uint[] eventStates)
        {
            if (!Known(context)) return InvalidHandle;
            // The \\?PnP?\Notification name, which winscard accepts for reader arrival events,
            // gets UnknownReader here.
            if (readers.Any(r => r != ReaderName)) return UnknownReader;
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (true)
            {
                var state = File.Exists(_imagePath) ? StatePresent : StateEmpty;
                var changed = false;
                for (var i = 0; i < readers.Length; i++)
                {
                    var differs = currentStates[i] == 0 || (currentStates[i] & (StateEmpty | StatePresent)) != state;
                    eventStates[i] = state | (differs ? StateChanged : 0);
                    changed |= differs;
                }
                if (changed) return Ok;
                if (timeoutMs >= 0 && DateTime.UtcNow >= end) return Timeout;
                Thread.Sleep(20);
            }
        }

        private bool Known(IntPtr context)
        {
            lock (_lock) return _contexts.Contains(context);
        }

        /// <summary>Names as a NUL separated list ending in a second NUL; length -1 asks for a buffer allocated here.</summary>
        private static int MultiString(string[] names, ref IntPtr buffer, ref int length)
        {
            var bytes = Encoding.ASCII.GetBytes(string.Concat(names.Select(n => n + "\0")) + "\0");
            if (length == AutoAllocate)
                buffer = Marshal.AllocHGlobal(bytes.Length);
            else if (buffer == IntPtr.Zero)
            {
                length = bytes.Length;
                return Ok;
            }
            else if (length < bytes.Length) return InsufficientBuffer;
            Marshal.Copy(bytes, 0, buffer, bytes.Length);
            length = bytes.Length;
            return Ok;
        }

        /// <summary>The card in a connected session: its files by DF, the selection and the hashed file.</summary>
        private class Card
        {
            private class EF
            {
                public string Df;
                public ushort Fid;
                public int Offset;
                public int Length;
                public byte[] Signature;
            }

            private readonly string _path;
            private readonly byte[] _image;
            private readonly List<EF> _files;
            private string _df = Mf;
            private EF _current, _hashed;
            public int Protocol;

            private Card(string path, byte[] image, List<EF> files)
            {
                _path = path;
                _image = image;
                _files = files;
            }

            /// <summary>Null when the image is not a sequence of records (a card that does not answer).</summary>
            public static Card Load(string path)
            {
                byte[] image;
                try { image = File.ReadAllBytes(path); }
                catch (IOException) { return null; }
                var files = new List<EF>();
                for (var pos = 0; pos < image.Length;)
                {
                    if (pos + 5 > image.Length) return null;
                    var fid = (ushort)(image[pos] << 8 | image[pos + 1]);
                    var type = image[pos + 2];
                    var len = image[pos + 3] << 8 | image[pos + 4];
                    if (type > 3 || pos + 5 + len > image.Length) return null;
                    var df = fid == 0x0002 || fid == 0x0005 ? Mf : type < 2 ? Tacho : Smrdt;
                    var file = files.FirstOrDefault(f => f.Df == df && f.Fid == fid);
                    if (type % 2 == 0 && file == null) files.Add(new EF { Df = df, Fid = fid, Offset = pos + 5, Length = len });
                    else if (type % 2 == 1 && file != null) file.Signature = image.Skip(pos + 5).Take(len).ToArray();
                    pos += 5 + len;
                }
                return files.Count == 0 ? null : new Card(path, image, files);
            }

            /// <summary>One command APDU; the answer is the response data followed by SW1 SW2.</summary>
            public byte[] Execute(byte[] apdu)
            {
                int cla = apdu[0], ins = apdu[1], p1 = apdu[2], p2 = apdu[3];
                var lc = apdu.Length > 5 ? apdu[4] : 0;
                var data = apdu.Skip(5).Take(lc).ToArray();
                var le = apdu.Length == 5 ? (apdu[4] == 0 ? 256 : apdu[4]) : 0;
                if (cla != 0x00 && cla != 0x80) return Sw(0x6E00);
                if (apdu.Length > 5 && data.Length != lc) return Sw(0x6700);
                switch (ins)
                {
                    case 0xA4 when p1 == 0x02 && p2 == 0x0C && lc == 2:
                        var fid = (ushort)(data[0] << 8 | data[1]);
                        var ef = _files.FirstOrDefault(f => f.Df == _df && f.Fid == fid);
                        if (ef == null) return Sw(0x6A82);
                        _current = ef;
                        return Sw(0x9000);
                    case 0xA4 when p1 == 0x04 && p2 == 0x0C:
                        var name = BitConverter.ToString(data).Replace("-", "");
                        if (!_files.Any(f => f.Df == name)) return Sw(0x6A82);
                        _df = name;
                        _current = _hashed = null;
                        return Sw(0x9000);
                    case 0xA4:
                        return Sw(0x6A86);
                    case 0xB0:
                        if (_current == null) return Sw(0x6986);
                        var offset = p1 << 8 | p2;
                        if (offset > _current.Length) return Sw(0x6B00);
                        var count = Math.Min(le, _current.Length - offset);
                        return Sw(count < le ? 0x6282 : 0x9000, _image.Skip(_current.Offset + offset).Take(count).ToArray());
                    case 0x2A when cla == 0x80 && p1 == 0x90 && p2 == 0x00:
                        if (_current == null) return Sw(0x6986);
                        _hashed = _current;
                        return Sw(0x9000);
                    case 0x2A when p1 == 0x9E && p2 == 0x9A:
                        if (_hashed == null) return Sw(0x6985);
                        if (_hashed.Signature == null) return Sw(0x6A88);
                        // The signature stored in the image is returned whatever was hashed, where
                        // a real card computes it over the hash.
                        return Sw(0x9000, _hashed.Signature);
                    case 0xD6:
                        if (_current == null) return Sw(0x6986);
                        var at = p1 << 8 | p2;
                        if (at + data.Length > _current.Length) return Sw(0x6B00);
                        data.CopyTo(_image, _current.Offset + at);
                        File.WriteAllBytes(_path, _image);
                        return Sw(0x9000);
                    default:
                        return Sw(0x6D00);
                }
            }

            private static byte[] Sw(int sw, byte[] data = null) =>
                (data ?? new byte[0]).Concat(new[] { (byte)(sw >> 8), (byte)sw }).ToArray();
        }
    }
}
