namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for encrypted content
    /// </summary>
    public interface IStiCryptedContent
    {
        /// <summary>
        /// Encrypts all the necessary confidential data.
        /// </summary>
        void Encrypt();

        /// <summary>
        /// Decrypts all the necessary confidential data.
        /// </summary>
        void Decrypt();
    }
}
