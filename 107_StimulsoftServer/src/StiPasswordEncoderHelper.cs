/*
 * Hashes passwords with BCrypt at a fixed work factor and verifies candidate passwords against
 * stored hashes.
 */
namespace Stimulsoft.Server
{
    internal class StiPasswordEncoderHelper
    {
        #region Fields.Const.Private
        /// <summary>
        /// The BCrypt work factor: 2^12 rounds.
        /// </summary>
        private const int DefaultHashWorkFactor = 12;
        #endregion

        #region Methods.Public
        public static string GetHashString(string str)
        {
            // Null or empty input is returned unchanged, not hashed.
            if (string.IsNullOrEmpty(str))
                return str;

            return BCrypt.Net.BCrypt.HashPassword(str, DefaultHashWorkFactor);
        }

        public static bool VerifyHashString(string str, string hash)
        {
            try
            {
                // Any exception thrown during verification, such as one caused by a malformed
                // hash, counts as a failed match.
                return BCrypt.Net.BCrypt.Verify(str, hash);
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
