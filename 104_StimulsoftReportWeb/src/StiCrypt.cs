/*
 * Keeps per-thread RSA key state for a designer page and uses it to wrap payloads in a hybrid
 * scheme: each payload is encrypted with a random key through StiEncryption, and that key is
 * RSA-encrypted and placed in front of it. Designer must be set on the current thread before any
 * other member is used, since every member reads designer.Page.Cache and designer.CacheID. The
 * server key pair and the client public key are stored in the page cache under CacheID plus
 * "_ServerRsa" or "_ClientRsa", so requests for the same designer share them. SetClientKey must
 * run before Encrypt, which otherwise returns null.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Xml.Serialization;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Web;
using Stimulsoft.Report.Dictionary;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web.Caching;

namespace Stimulsoft.Report.Web
{
	internal class StiCrypt
	{
		#region Fields
	    /// <summary>
	    /// RSA key length in bits; Decrypt takes keySize / 8 = 384 / 8 = 48 bytes as the
	    /// RSA-wrapped key block.
	    /// </summary>
	    private static int keySize = 384;
	    [ThreadStatic]
	    private static DorlaRelDesigner designer = null;

	    [ThreadStatic]
	    private static RSACryptoServiceProvider serverRsa;
	    [ThreadStatic]
	    private static RSACryptoServiceProvider clientRsa;
		#endregion

		#region Properties
        public static DorlaRelDesigner Designer
        {
            get
            {
                return designer;
            }
            set
            {
                designer = value;
            }
        }

        public static string PublicServerKey
        {
            get
            {
                // Returns only the modulus, and an empty string when DataEncryption is off.
                if (!designer.DataEncryption) return string.Empty;

                return Convert.ToBase64String(ServerRsa.ExportParameters(false).Modulus);
            }
        }

        public static RSACryptoServiceProvider ServerRsa
        {
            get
            {
                // The cache entry has a sliding expiration of designer.ServerTimeout and low
                // priority; once it is evicted a new key pair is generated, so payloads wrapped
                // with the earlier public key can no longer be decrypted.
                serverRsa = designer.Page.Cache[designer.CacheID + "_ServerRsa"] as RSACryptoServiceProvider;
                if (serverRsa == null)
                {
                    CspParameters parameters = new CspParameters();
                    parameters.Flags = CspProviderFlags.UseMachineKeyStore;
                    serverRsa = new RSACryptoServiceProvider(keySize, parameters);
                    
                    // Cache.Add does not overwrite an existing item, so an entry under this key
                    // that is not an RSA provider is removed first.
                    if (designer.Page.Cache[designer.CacheID + "_ServerRsa"] != null)
                        designer.Page.Cache.Remove(designer.CacheID + "_ServerRsa");

                    designer.Page.Cache.Add(designer.CacheID + "_ServerRsa", serverRsa, null, System.Web.Caching.Cache.NoAbsoluteExpiration,
                        designer.ServerTimeout, CacheItemPriority.Low, null);
                }
                
                return serverRsa;
            }
        }

        public static RSACryptoServiceProvider ClientRsa
        {
            get
            {
                clientRsa = designer.Page.Cache[designer.CacheID + "_ClientRsa"] as RSACryptoServiceProvider;

                return clientRsa;
            }
        }
		#endregion

        public static void SetClientKey(string publicClientKey)
        {
            // The freshly generated key is replaced by ImportParameters below, leaving a
            // public-only key holding the client's modulus and a fixed exponent.
            clientRsa = new RSACryptoServiceProvider(keySize);
            RSAParameters clientParams = new RSAParameters();
            clientParams.Exponent = new byte[] { 1, 0, 1 };
            clientParams.Modulus = Convert.FromBase64String(publicClientKey);
            
            clientRsa.ImportParameters(clientParams);

            if (designer.Page.Cache[designer.CacheID + "_ClientRsa"] != null)
                designer.Page.Cache.Remove(designer.CacheID + "_ClientRsa");

            designer.Page.Cache.Add(designer.CacheID + "_ClientRsa", clientRsa, null, System.Web.Caching.Cache.NoAbsoluteExpiration,
                    designer.ServerTimeout, CacheItemPriority.Low, null);
        }
		#region Methods
        /// <summary>
        /// Expects the layout built by Encrypt: a 48-byte RSA block (PKCS#1 v1.5, because fOAEP is
        /// false) followed by the symmetric ciphertext; for example, 48 + 64 input bytes give a
        /// 64-byte ciphertext for StiEncryption.Decrypt. Null or empty input is returned unchanged,
        /// and input shorter than 48 bytes makes Array.Copy throw.
        /// </summary>
        public static byte[] Decrypt(byte[] data)
        {
            if (data == null || data.Length == 0) return data;

            byte[] encryptedAesKey = new byte[keySize / 8];
            Array.Copy(data, 0, encryptedAesKey, 0, encryptedAesKey.Length);
            byte[] decryptedAesKey = ServerRsa.Decrypt(encryptedAesKey, false);
            
            byte[] encryptedData = new byte[data.Length - encryptedAesKey.Length];
            Array.Copy(data, encryptedAesKey.Length, encryptedData, 0, encryptedData.Length);

            byte[] decryptedData = StiEncryption.Decrypt(encryptedData, decryptedAesKey);

            return decryptedData;
        }

        public static byte[] Encrypt(byte[] dataToEncrypt)
        {
            RSACryptoServiceProvider rsa = ClientRsa;
            // Returns null when no client key is cached for this CacheID.
            if (rsa == null || rsa.KeySize == 0) return null;

            byte[] randomAesKey = StiEncryption.GenerateRandomKey();

            byte[] encryptedData = StiEncryption.Encrypt(dataToEncrypt, randomAesKey);

            var encryptedAesKey = rsa.Encrypt(randomAesKey, false);

            // Result layout is the RSA-encrypted key (rsa.KeySize / 8 bytes) and then the
            // ciphertext, matching what the other side splits apart.
            byte[] resultData = new byte[encryptedAesKey.Length + encryptedData.Length];
            Array.Copy(encryptedAesKey, 0, resultData, 0, encryptedAesKey.Length);
            Array.Copy(encryptedData, 0, resultData, encryptedAesKey.Length, encryptedData.Length);

            return resultData;
        }
		#endregion
	}
}
