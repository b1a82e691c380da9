namespace ObvoRa.TALBEZOFileReader.MagicStrings
{
    /// <summary>
    /// Names of the settings the reader looks up.
    /// </summary>
    public static class ConfigurationKeys
    {
        /// <summary>
        /// appSettings key holding the path of the European root public key (144 bytes: key
        /// identifier, modulus, exponent).
        /// </summary>
        public const string EuropeanPublicKeyFile = "EuropeanPublicKeyFile";

        /// <summary>
        /// File looked for beside the program when the setting is absent.
        /// </summary>
        public const string DefaultEuropeanPublicKeyFile = "EC_PK.bin";
    }
}
