using System;
using System.IO;
using System.Linq;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;

namespace ObvoRa.Tests.CardFiles
{
    /// <summary>
    /// Builds small downloads from the EU structures (Annex 1B/1C): records FID|type|length|body,
    /// and a made-up PKI: a European root key (written as EC_PK.bin beside the tests, where the
    /// verifier looks for it), a member state CA and the card or VU keys.
    /// </summary>
    internal static class CardFileBuilder
    {
        private static readonly SecureRandom Random = new SecureRandom();
        private static readonly byte[] RootKid = { 0xFD, 0x45, 0x43, 0x20, 0x00, 0xFF, 0xFF, 0x01 };
        private static readonly byte[] CaKid = { 0x28, 0x50, 0x4C, 0x20, 0x00, 0xFF, 0xFF, 0x01 };
        private static readonly AsymmetricCipherKeyPair Root = NewRsa(), Ca = NewRsa(), Card = NewRsa();
        private static readonly AsymmetricCipherKeyPair EcCa = NewEc(), EcCard = NewEc();

        static CardFileBuilder()
        {
            var root = (RsaKeyParameters)Root.Public;
            File.WriteAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EC_PK.bin"),
                Concat(RootKid, Fixed(root.Modulus, 128), Fixed(root.Exponent, 8)));
        }

        public static byte[] CaCertificate => RsaCertificate(Root.Private, RootKid, CaKid, Ca.Public);
        public static byte[] EquipmentCertificate => RsaCertificate(Ca.Private, CaKid, new byte[8], Card.Public);

        public static byte[] Record(int fid, int type, byte[] body) =>
            Concat(new[] { (byte)(fid >> 8), (byte)fid, (byte)type, (byte)(body.Length >> 8), (byte)body.Length }, body);

        /// <summary>Data record followed by its signature record (type + 1).</summary>
        public static byte[] Signed(int fid, int type, byte[] body) =>
            Concat(Record(fid, type, body), Record(fid, type + 1, type == 0 ? RsaSign(body) : EcSign((ECPrivateKeyParameters)EcCard.Private, body)));

        /// <summary>ICC, IC, card and CA certificates of a first generation card.</summary>
        public static byte[] FirstGenHeader() => Concat(Record(0x0002, 0, new byte[25]), Record(0x0005, 0, new byte[8]),
            Record(0xC100, 0, EquipmentCertificate), Record(0xC108, 0, CaCertificate));

        /// <summary>Card sign certificate (C101) and CA certificate (C108) of the second generation.</summary>
        public static byte[] SecondGenCertificates() => Concat(
            Record(0xC101, 2, EcCertificate((ECPrivateKeyParameters)EcCa.Private, EcCard.Public)),
            Record(0xC108, 2, EcCertificate((ECPrivateKeyParameters)EcCa.Private, EcCa.Public)));

        /// <summary>Second generation record array: record type, size of one record, count, records.</summary>
        public static byte[] RecordArray(int type, params byte[][] records) => Concat(new[] { (byte)type,
            (byte)(records.Length > 0 ? records[0].Length >> 8 : 0), (byte)(records.Length > 0 ? records[0].Length : 0), (byte)0, (byte)records.Length }, Concat(records));

        /// <summary>Member state (empty) and VU certificate arrays of a second generation VU overview.</summary>
        public static byte[] SecondGenVuCertificates() => Concat(RecordArray(0x04), RecordArray(0x0F, EcCertificate((ECPrivateKeyParameters)EcCa.Private, EcCard.Public)));

        /// <summary>Second generation VU block (76 TREP): the given leading bytes, empty arrays of the given types and the signature array, with the VU's signature over the arrays or with none.</summary>
        public static byte[] SecondGenVuBlock(int trep, byte[] leading, bool signed, params int[] types)
        {
            var arrays = Concat(types.Select(t => RecordArray(t)).ToArray());
            return Concat(new byte[] { 0x76, (byte)trep }, leading, arrays, signed ? RecordArray(0x08, EcSign((ECPrivateKeyParameters)EcCard.Private, arrays)) : RecordArray(0x08));
        }

        /// <summary>CardIdentification + DriverCardHolderIdentification (143 bytes).</summary>
        public static byte[] Identification(string cardNumber, string surname) => Concat(new byte[] { 0x28 },
            Ascii(cardNumber, 16), new byte[36], new byte[12], new byte[] { 1 }, Ascii(surname, 35), new byte[36], new byte[6]);

        /// <summary>
        /// CardDriverActivity: two day records in a 5544-byte cyclic buffer, the oldest starting 10
        /// bytes before the end so that it wraps round to the start. The first day holds the given
        /// activity changes (two empty ones if none are given).
        /// </summary>
        public static byte[] DriverActivity(DateTime day, params ushort[] changes)
        {
            var first = DayRecord(0, day, changes.Length > 0 ? changes : new ushort[2]);
            int length = 5544, oldest = length - 10, newest = first.Length - 10;
            var buffer = new byte[length];
            var second = DayRecord(first.Length, day.AddDays(1), new ushort[1]);
            for (var i = 0; i < first.Length; i++) buffer[(oldest + i) % length] = first[i];
            second.CopyTo(buffer, newest);
            return Concat(new[] { (byte)(oldest >> 8), (byte)oldest, (byte)0, (byte)newest }, buffer);
        }

        private static byte[] DayRecord(int previousLength, DateTime day, ushort[] changes)
        {
            var length = 12 + 2 * changes.Length;
            var seconds = (uint)(day - new DateTime(1970, 1, 1)).TotalSeconds;
            var record = new byte[length];
            new[] { (byte)(previousLength >> 8), (byte)previousLength, (byte)(length >> 8), (byte)length,
                (byte)(seconds >> 24), (byte)(seconds >> 16), (byte)(seconds >> 8), (byte)seconds }.CopyTo(record, 0);
            for (var i = 0; i < changes.Length; i++) new[] { (byte)(changes[i] >> 8), (byte)changes[i] }.CopyTo(record, 12 + 2 * i);
            return record;
        }

        /// <summary>VU overview (76 01) with certificates, no locks, no controls and its signature.</summary>
        public static byte[] VehicleOverview(string registration)
        {
            var data = Concat(Ascii("WDB00000000000001", 17), new byte[] { 0x28, 1 }, Ascii(registration, 13),
                new byte[4 + 8 + 1 + 58], new byte[] { 0 }, new byte[] { 0 });
            return Concat(new byte[] { 0x76, 0x01 }, CaCertificate, EquipmentCertificate, data, RsaSign(data));
        }

        public static byte[] Concat(params byte[][] parts) => parts.SelectMany(p => p).ToArray();

        private static byte[] Ascii(string text, int length)
        {
            var bytes = Enumerable.Repeat((byte)' ', length).ToArray();
            System.Text.Encoding.ASCII.GetBytes(text).CopyTo(bytes, 0);
            return bytes;
        }

        private static byte[] Fixed(BigInteger value, int length)
        {
            var bytes = value.ToByteArrayUnsigned();
            return Concat(new byte[length - bytes.Length], bytes);
        }

        private static AsymmetricCipherKeyPair NewRsa()
        {
            var generator = new RsaKeyPairGenerator();
            generator.Init(new RsaKeyGenerationParameters(BigInteger.ValueOf(65537), Random, 1024, 25));
            return generator.GenerateKeyPair();
        }

        private static AsymmetricCipherKeyPair NewEc()
        {
            var generator = new ECKeyPairGenerator();
            generator.Init(new ECKeyGenerationParameters(SecObjectIdentifiers.SecP256r1, Random));
            return generator.GenerateKeyPair();
        }

        /// <summary>194-byte certificate: ISO/IEC 9796-2 signature with recovery, remainder, CAR.</summary>
        private static byte[] RsaCertificate(AsymmetricKeyParameter signer, byte[] car, byte[] chr, AsymmetricKeyParameter holder)
        {
            var key = (RsaKeyParameters)holder;
            var content = Concat(new byte[] { 1 }, car, new byte[7], new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, chr,
                Fixed(key.Modulus, 128), Fixed(key.Exponent, 8));
            var sha1 = new Sha1Digest();
            var hash = new byte[20];
            sha1.BlockUpdate(content, 0, content.Length);
            sha1.DoFinal(hash, 0);
            var recoverable = Concat(new byte[] { 0x6A }, content.Take(106).ToArray(), hash, new byte[] { 0xBC });
            var engine = new RsaEngine();
            engine.Init(true, signer);
            var signature = Fixed(new BigInteger(1, engine.ProcessBlock(recoverable, 0, 128)), 128);
            return Concat(signature, content.Skip(106).ToArray(), car);
        }

        public static byte[] RsaSign(byte[] data)
        {
            var signer = new RsaDigestSigner(new Sha1Digest());
            signer.Init(true, Card.Private);
            signer.BlockUpdate(data, 0, data.Length);
            return signer.GenerateSignature();
        }

        private static byte[] EcSign(ECPrivateKeyParameters key, byte[] data)
        {
            var sha = new Sha256Digest();
            var hash = new byte[32];
            sha.BlockUpdate(data, 0, data.Length);
            sha.DoFinal(hash, 0);
            var signer = new ECDsaSigner();
            signer.Init(true, new ParametersWithRandom(key, Random));
            var rs = signer.GenerateSignature(hash);
            return Concat(Fixed(rs[0], 32), Fixed(rs[1], 32));
        }

        /// <summary>7F21 { 7F4E body with the key in 7F49, 5F37 signature of the body }.</summary>
        private static byte[] EcCertificate(ECPrivateKeyParameters signer, AsymmetricKeyParameter holder)
        {
            var publicKey = Tlv(0x7F49, Concat(SecObjectIdentifiers.SecP256r1.GetEncoded(), Tlv(0x86, ((ECPublicKeyParameters)holder).Q.GetEncoded(false))));
            var body = Tlv(0x7F4E, Concat(Tlv(0x5F29, new byte[1]), Tlv(0x42, CaKid), Tlv(0x5F4C, new byte[7]), publicKey,
                Tlv(0x5F20, new byte[8]), Tlv(0x5F25, new byte[4]), Tlv(0x5F24, new byte[4])));
            return Tlv(0x7F21, Concat(body, Tlv(0x5F37, EcSign(signer, body))));
        }

        private static byte[] Tlv(int tag, byte[] value) => Concat(
            tag > 0xFF ? new[] { (byte)(tag >> 8), (byte)tag } : new[] { (byte)tag },
            value.Length < 0x80 ? new[] { (byte)value.Length } : new byte[] { 0x81, (byte)value.Length }, value);
    }
}
