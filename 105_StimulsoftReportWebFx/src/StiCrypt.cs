using System;
using System.Security.Cryptography;
using System.Web.Caching;
using Stimulsoft.Base;

namespace Stimulsoft.Report.WebFx
{
    /// <summary>
    /// The data encryption of the Flash viewer (DataEncryption): the server's RSA key, whose public part the client
    /// gets, decrypts the AES key that comes before the client's data; the answer's AES key is encrypted with the
    /// client's RSA key. Both keys are kept in the page's cache under the viewer's cache id.
    /// </summary>
    internal class StiCrypt
    {
        #region Fields
        private static int keySize = 384;
        private static RSACryptoServiceProvider clientRsa;
        #endregion

        #region Properties
        /// <summary>
        /// The viewer whose request is answered.
        /// </summary>
        public static DorlaRelViewerFx Viewer { get; set; }

        public static string PublicServerKey
        {
            get
            {
                if (!Viewer.DataEncryption) return string.Empty;

                return Convert.ToBase64String(ServerRsa.ExportParameters(false).Modulus);
            }
        }

        public static RSACryptoServiceProvider ServerRsa
        {
            get
            {
                var key = Viewer.CacheID + "_ServerRsa";
                var serverRsa = Viewer.Page.Cache[key] as RSACryptoServiceProvider;
                if (serverRsa == null)
                {
                    var parameters = new CspParameters { Flags = CspProviderFlags.UseMachineKeyStore };
                    serverRsa = new RSACryptoServiceProvider(keySize, parameters);
                    Viewer.Page.Cache.Add(key, serverRsa, null, Cache.NoAbsoluteExpiration, Viewer.ServerTimeout, CacheItemPriority.Low, null);
                }

                return serverRsa;
            }
        }
        #endregion

        #region Methods
        public static void SetClientKey(string publicClientKey)
        {
            clientRsa = new RSACryptoServiceProvider(keySize);
            clientRsa.ImportParameters(new RSAParameters
            {
                Exponent = new byte[] { 1, 0, 1 },
                Modulus = Convert.FromBase64String(publicClientKey)
            });

            var key = Viewer.CacheID + "_ClientRsa";
            if (Viewer.Page.Cache[key] != null) Viewer.Page.Cache.Remove(key);
            Viewer.Page.Cache.Add(key, clientRsa, null, Cache.NoAbsoluteExpiration, Viewer.ServerTimeout, CacheItemPriority.Low, null);
        }

        public static byte[] Decrypt(byte[] data)
        {
            if (data == null || data.Length == 0) return data;

            var encryptedAesKey = new byte[keySize / 8];
            Array.Copy(data, 0, encryptedAesKey, 0, encryptedAesKey.Length);
            var aesKey = ServerRsa.Decrypt(encryptedAesKey, false);

            var encryptedData = new byte[data.Length - encryptedAesKey.Length];
            Array.Copy(data, encryptedAesKey.Length, encryptedData, 0, encryptedData.Length);

            return StiEncryption.Decrypt(encryptedData, aesKey);
        }

        public static byte[] Encrypt(byte[] data)
        {
            var rsa = Viewer.Page.Cache[Viewer.CacheID + "_ClientRsa"] as RSACryptoServiceProvider ?? clientRsa;
            if (rsa == null || rsa.KeySize == 0) return null;

            var aesKey = StiEncryption.GenerateRandomKey();
            var encryptedData = StiEncryption.Encrypt(data, aesKey);
            var encryptedAesKey = rsa.Encrypt(aesKey, false);

            var result = new byte[encryptedAesKey.Length + encryptedData.Length];
            Array.Copy(encryptedAesKey, 0, result, 0, encryptedAesKey.Length);
            Array.Copy(encryptedData, 0, result, encryptedAesKey.Length, encryptedData.Length);
            return result;
        }
        #endregion
    }
}
