using System;
using System.Configuration;
using System.IO;
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.MagicStrings;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;

namespace ObvoRa.TALBEZOFileReader.Signature {
  /// <summary>
  /// Certificate decoding and signature checks shared by the card verifiers. First generation:
  /// RSA 1024, certificates of 194 bytes with ISO/IEC 9796-2 message recovery and SHA-1, data
  /// signed by PKCS#1 v1.5 with SHA-1. Second generation: ECDSA, plain r||s, hash by key size.
  /// </summary>
  public abstract class CardSignatureVerifierBase : ICardSignatureVerifier {
    /// <summary>
    /// European root public key (key identifier, modulus, exponent), read from the file the
    /// EuropeanPublicKeyFile setting names, else from EC_PK.bin beside the program; null when absent.
    /// </summary>
    protected readonly byte[] _europeanPublicKey = ReadEuropeanPublicKey();

    public abstract void Initialize();

    public abstract CardSignatureVerifyReport VerifySignature();

    private static byte[] ReadEuropeanPublicKey() {
      var path = ConfigurationManager.AppSettings[ConfigurationKeys.EuropeanPublicKeyFile]
                 ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationKeys.DefaultEuropeanPublicKeyFile);
      return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }

    /// <summary>
    /// Key identifier (8), modulus (128) and exponent (8), as in EuropeanPublicKey.
    /// </summary>
    protected static RsaKeyParameters ConvertToRsaKey(byte[] publicKey) {
      if (publicKey == null || publicKey.Length < 144) {
        throw new IncorrectCertificateException();
      }
      return new RsaKeyParameters(false, new BigInteger(1, publicKey, 8, 128), new BigInteger(1, publicKey, 136, 8));
    }

    /// <summary>
    /// Recovers a first generation certificate (signature 128, remainder 58, CAR 8) with the key
    /// of its authority and returns the holder's key.
    /// </summary>
    protected CertificateContent DecodeCertificate(byte[] certificate, AsymmetricKeyParameter authorityKey) {
      try {
        var engine = new RsaEngine();
        engine.Init(false, authorityKey);
        var recovered = engine.ProcessBlock(certificate, 0, 128);
        if (recovered.Length != 128 || recovered[0] != 0x6A || recovered[127] != 0xBC) {
          throw new IncorrectCertificateException();
        }
        // Content: CPI 1, CAR 8, CHA 7, EOV 4, CHR 8, modulus 128, exponent 8.
        var content = new byte[164];
        Array.Copy(recovered, 1, content, 0, 106);
        Array.Copy(certificate, 128, content, 106, 58);
        var digest = new Sha1Digest();
        var hash = new byte[20];
        digest.BlockUpdate(content, 0, content.Length);
        digest.DoFinal(hash, 0);
        for (var i = 0; i < 20; i++) {
          if (hash[i] != recovered[107 + i]) {
            throw new IncorrectCertificateException();
          }
        }
        return new CertificateContent {
                                        PublicKey = new RsaKeyParameters(false, new BigInteger(1, content, 28, 128), new BigInteger(1, content, 156, 8))
                                      };
      } catch (IncorrectCertificateException) {
        throw;
      } catch (Exception) {
        throw new IncorrectCertificateException();
      }
    }

    /// <summary>
    /// Reads a second generation certificate (7F21: body 7F4E with the key in 7F49, signature
    /// 5F37). With an authority key the signature over the body is checked too.
    /// </summary>
    protected CertificateContent DecodeSecondGenCertificate(byte[] certificate, AsymmetricKeyParameter authorityKey = null) {
      try {
        var position = 0;
        var certificateBody = ReadTlv(certificate, ref position, out var tag);
        position = 0;
        var body = ReadTlv(certificateBody, ref position, out tag);
        var bodyLength = position;
        var signature = ReadTlv(certificateBody, ref position, out var signatureTag);
        if (tag != 0x7F4E || signatureTag != 0x5F37) {
          throw new IncorrectCertificateException();
        }
        if (authorityKey != null) {
          var signed = new byte[bodyLength];
          Array.Copy(certificateBody, 0, signed, 0, bodyLength);
          if (!ValidateSignatureSecondGen(signature, signed, authorityKey)) {
            throw new IncorrectCertificateException();
          }
        }
        for (position = 0; position < body.Length;) {
          var value = ReadTlv(body, ref position, out tag);
          if (tag == 0x7F49) {
            var keyPosition = 0;
            var oid = ReadTlv(value, ref keyPosition, out _);
            var point = ReadTlv(value, ref keyPosition, out _);
            var oidEncoded = new byte[oid.Length + 2];
            oidEncoded[0] = 0x06;
            oidEncoded[1] = (byte) oid.Length;
            Array.Copy(oid, 0, oidEncoded, 2, oid.Length);
            var curve = ECNamedCurveTable.GetByOid((DerObjectIdentifier) Asn1Object.FromByteArray(oidEncoded));
            var domain = new ECDomainParameters(curve.Curve, curve.G, curve.N, curve.H);
            return new CertificateContent { PublicKey = new ECPublicKeyParameters(curve.Curve.DecodePoint(point), domain) };
          }
        }
        throw new IncorrectCertificateException();
      } catch (IncorrectCertificateException) {
        throw;
      } catch (Exception) {
        throw new IncorrectCertificateException();
      }
    }

    private static byte[] ReadTlv(byte[] data, ref int position, out int tag) {
      tag = data[position++];
      if ((tag & 0x1F) == 0x1F) {
        tag = (tag << 8) | data[position++];
      }
      int length = data[position++];
      if (length > 0x80) {
        var lengthBytes = length & 0x7F;
        for (length = 0; lengthBytes > 0; lengthBytes--) {
          length = (length << 8) | data[position++];
        }
      }
      var value = new byte[length];
      Array.Copy(data, position, value, 0, length);
      position += length;
      return value;
    }

    /// <summary>
    /// First generation data signature: PKCS#1 v1.5 with SHA-1.
    /// </summary>
    protected bool ValidateSignature(byte[] signature, byte[] data, AsymmetricKeyParameter publicKey) {
      try {
        var signer = new RsaDigestSigner(new Sha1Digest());
        signer.Init(false, publicKey);
        signer.BlockUpdate(data, 0, data.Length);
        return signer.VerifySignature(signature);
      } catch (Exception) {
        return false;
      }
    }

    /// <summary>
    /// Second generation signature: ECDSA as r||s, hashed with SHA-256, -384 or -512 by key size.
    /// </summary>
    protected bool ValidateSignatureSecondGen(byte[] signature, byte[] data, AsymmetricKeyParameter publicKey) {
      try {
        var key = (ECPublicKeyParameters) publicKey;
        var fieldSize = key.Parameters.Curve.FieldSize;
        IDigest digest = fieldSize <= 256 ? new Sha256Digest() : fieldSize <= 384 ? (IDigest) new Sha384Digest() : new Sha512Digest();
        var hash = new byte[digest.GetDigestSize()];
        digest.BlockUpdate(data, 0, data.Length);
        digest.DoFinal(hash, 0);
        var half = signature.Length / 2;
        var signer = new ECDsaSigner();
        signer.Init(false, key);
        return signer.VerifySignature(hash, new BigInteger(1, signature, 0, half), new BigInteger(1, signature, half, half));
      } catch (Exception) {
        return false;
      }
    }
  }
}
