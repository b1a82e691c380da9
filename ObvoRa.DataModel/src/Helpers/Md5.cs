using System;
using System.Security.Cryptography;
using System.Text;

namespace ObvoRa.DataModel.Helpers
{
    /// <summary>
    /// MD5 of file contents as a lowercase hex string, used to recognise a file already imported.
    /// </summary>
    public class Md5
    {
        public string ComputeHash(byte[] data)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(data);
                var builder = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }

                return builder.ToString();
            }
        }

        /// <summary>
        /// Compares ignoring case, so a hash stored in capitals still matches.
        /// </summary>
        public bool VerifyHash(byte[] data, string hash)
        {
            return StringComparer.OrdinalIgnoreCase.Compare(ComputeHash(data), hash) == 0;
        }
    }
}
