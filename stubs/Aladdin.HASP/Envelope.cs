// Stand-in for Sentinel HASP Envelope's Aladdin.HASP.Envelope attributes: markers read by the
// envelope tool at protection time. A method marked Encrypt = true is kept encrypted until the
// key decrypts it, so without a key it can't run: EnvelopeRuntime refuses it.
using System;

namespace Aladdin.HASP.Envelope
{
    public enum EnvelopeMethodProtectionFrequency
    {
        Default = 0,
        VeryLow,
        High,
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class EnvelopeMethodProtectionAttributes : Attribute
    {
        public bool Protect { get; set; }

        public bool Encrypt { get; set; }

        public int FeatureId { get; set; }

        public EnvelopeMethodProtectionFrequency Frequency { get; set; }
    }

    internal static class EnvelopeRuntime
    {
        // Called by every HASP call: no key is ever present, so a caller that the envelope keeps
        // encrypted can't have run.
        internal static void RefuseEncryptedCallers()
        {
            foreach (var frame in new System.Diagnostics.StackTrace().GetFrames() ?? new System.Diagnostics.StackFrame[0])
            {
                var method = frame.GetMethod();
                var protection = method == null ? null : (EnvelopeMethodProtectionAttributes)Attribute.GetCustomAttribute(method, typeof(EnvelopeMethodProtectionAttributes));
                if (protection != null && protection.Encrypt)
                    throw new InvalidOperationException("Sentinel Envelope: no key is present to decrypt " + method.DeclaringType + "." + method.Name + ".");
            }
        }
    }
}
