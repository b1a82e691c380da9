/*
 * A one-byte value that reads as NotAuthenticated when zero and Authenticated otherwise. Parse
 * fills it from a buffer, ToString returns a Polish label for the status, and implicit conversions
 * move it to and from int.
 */
using ObvoRa.TALBEZOFileReader.Exceptions;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Files
{
    public class PositionAuthenticationStatus : IElementaryData
    {
        public enum AuthenticationStatus
        {
            NotAuthenticated = 0,
            Authenticated = 1
        }

        public PositionAuthenticationStatus() { }

        public AuthenticationStatus Status
        {
            get
            {
                // Any non-zero byte counts as authenticated, so 0x02 and 0xFF both give
                // Authenticated.
                if (_intData == 0x00)
                {
                    return AuthenticationStatus.NotAuthenticated;
                }
                else
                {
                    return AuthenticationStatus.Authenticated;
                }
            }
        }

        public int DataStructureSize
        {
            get { return 1; }
        }

        public int Parse(ref byte[] data, int startPosition)
        {
            // Reads the single byte at startPosition, bounded only by the array's own index check,
            // and always reports 1 byte consumed.
            _intData = data[startPosition];
            return DataStructureSize;
        }

        public override string ToString()
        {
            if (Status == AuthenticationStatus.NotAuthenticated)
            {
                return "nieuwierzytelniona";
            }
            else
            {
                return "uwierzytelniona";
            }
        }

        //Conversions
        public static implicit operator int(PositionAuthenticationStatus value)
        {
            // Returns the stored byte unchanged, so values above 1 survive the round trip even
            // though Status reports them all as Authenticated.
            return value._intData;
        }
        /// <summary>
        /// Keeps only the low byte: 0x101 becomes 0x01, which is Authenticated, and 0x100 becomes
        /// 0, which is NotAuthenticated.
        /// </summary>
        public static implicit operator PositionAuthenticationStatus(int value)
        {
            return new PositionAuthenticationStatus((byte)value);
        }

        #region PRIVATE
        private PositionAuthenticationStatus(byte intData)
        {
            _intData = intData;
        }

        private byte _intData;

        #endregion
    }
}
