#region Using directives
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using OpenMcdf;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Encrypts an Office Open XML package with a password as Office does ([MS-OFFCRYPTO], agile
    /// encryption with AES-256 and SHA-512): the EncryptionInfo and EncryptedPackage streams and
    /// the data spaces of the transform, in a compound file.
    /// </summary>
    internal static class StiOfficeEncryption
    {
        #region Fields
        private const int SpinCount = 100000;
        private static readonly byte[] blockVerifierInput = { 0xfe, 0xa7, 0xd2, 0x76, 0x3b, 0x4b, 0x9e, 0x79 };
        private static readonly byte[] blockVerifierValue = { 0xd7, 0xaa, 0x0f, 0x6d, 0x30, 0x61, 0x34, 0x4e };
        private static readonly byte[] blockKey = { 0x14, 0x6e, 0x0b, 0xe7, 0xab, 0xac, 0xd0, 0xd6 };
        private static readonly byte[] blockHmacKey = { 0x5f, 0xb2, 0xad, 0x01, 0x0c, 0xb9, 0xe1, 0xf6 };
        private static readonly byte[] blockHmacValue = { 0xa0, 0x67, 0x7f, 0x02, 0xb2, 0x2c, 0x84, 0x33 };
        #endregion

        #region Methods
        /// <summary>
        /// Writes the package encrypted with the password to the stream.
        /// </summary>
        public static void Encrypt(byte[] package, string password, Stream stream)
        {
            var random = RandomNumberGenerator.Create();
            byte[] Random(int count)
            {
                var bytes = new byte[count];
                random.GetBytes(bytes);
                return bytes;
            }

            var keySalt = Random(16);
            var passwordSalt = Random(16);
            var secretKey = Random(32);
            var verifierInput = Random(16);

            // The key of the password.
            byte[] hash;
            using (var sha = SHA512.Create())
            {
                hash = sha.ComputeHash(passwordSalt.Concat(Encoding.Unicode.GetBytes(password)).ToArray());
                for (var iterator = 0; iterator < SpinCount; iterator++)
                    hash = sha.ComputeHash(BitConverter.GetBytes(iterator).Concat(hash).ToArray());
            }
            byte[] PasswordKey(byte[] block)
            {
                using (var sha = SHA512.Create())
                    return sha.ComputeHash(hash.Concat(block).ToArray()).Take(32).ToArray();
            }

            byte[] verifierHash;
            using (var sha = SHA512.Create())
                verifierHash = sha.ComputeHash(verifierInput);
            var encryptedVerifierInput = Aes(PasswordKey(blockVerifierInput), passwordSalt, verifierInput);
            var encryptedVerifierValue = Aes(PasswordKey(blockVerifierValue), passwordSalt, verifierHash);
            var encryptedKey = Aes(PasswordKey(blockKey), passwordSalt, secretKey);

            // The package in segments of 4096 bytes, each with the vector of its number.
            var encryptedPackage = new MemoryStream();
            encryptedPackage.Write(BitConverter.GetBytes((long)package.Length), 0, 8);
            for (int offset = 0, segment = 0; offset < package.Length; offset += 4096, segment++)
            {
                var data = new byte[Math.Min(4096, package.Length - offset)];
                Array.Copy(package, offset, data, 0, data.Length);
                var encrypted = Aes(secretKey, Vector(keySalt, BitConverter.GetBytes(segment)), data);
                encryptedPackage.Write(encrypted, 0, encrypted.Length);
            }
            var packageBytes = encryptedPackage.ToArray();

            // The integrity of the encrypted package.
            var hmacKey = Random(64);
            byte[] hmacValue;
            using (var hmac = new HMACSHA512(hmacKey))
                hmacValue = hmac.ComputeHash(packageBytes);
            var encryptedHmacKey = Aes(secretKey, Vector(keySalt, blockHmacKey), hmacKey);
            var encryptedHmacValue = Aes(secretKey, Vector(keySalt, blockHmacValue), hmacValue);

            var xml = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n" +
                "<encryption xmlns=\"http://schemas.microsoft.com/office/2006/encryption\" xmlns:p=\"http://schemas.microsoft.com/office/2006/keyEncryptor/password\" " +
                "xmlns:c=\"http://schemas.microsoft.com/office/2006/keyEncryptor/certificate\">" +
                "<keyData saltSize=\"16\" blockSize=\"16\" keyBits=\"256\" hashSize=\"64\" cipherAlgorithm=\"AES\" cipherChaining=\"ChainingModeCBC\" hashAlgorithm=\"SHA512\" " +
                $"saltValue=\"{Convert.ToBase64String(keySalt)}\"/>" +
                $"<dataIntegrity encryptedHmacKey=\"{Convert.ToBase64String(encryptedHmacKey)}\" encryptedHmacValue=\"{Convert.ToBase64String(encryptedHmacValue)}\"/>" +
                "<keyEncryptors><keyEncryptor uri=\"http://schemas.microsoft.com/office/2006/keyEncryptor/password\">" +
                $"<p:encryptedKey spinCount=\"{SpinCount}\" saltSize=\"16\" blockSize=\"16\" keyBits=\"256\" hashSize=\"64\" cipherAlgorithm=\"AES\" cipherChaining=\"ChainingModeCBC\" " +
                $"hashAlgorithm=\"SHA512\" saltValue=\"{Convert.ToBase64String(passwordSalt)}\" encryptedVerifierHashInput=\"{Convert.ToBase64String(encryptedVerifierInput)}\" " +
                $"encryptedVerifierHashValue=\"{Convert.ToBase64String(encryptedVerifierValue)}\" encryptedKeyValue=\"{Convert.ToBase64String(encryptedKey)}\"/>" +
                "</keyEncryptor></keyEncryptors></encryption>";
            var info = new MemoryStream();
            info.Write(new byte[] { 4, 0, 4, 0, 0x40, 0, 0, 0 }, 0, 8);
            var xmlBytes = Encoding.UTF8.GetBytes(xml);
            info.Write(xmlBytes, 0, xmlBytes.Length);

            var file = new MemoryStream();
            using (var root = RootStorage.Create(file, OpenMcdf.Version.V3, StorageModeFlags.LeaveOpen))
            {
                WriteDataSpaces(root.CreateStorage("\u0006DataSpaces"));
                WriteStream(root, "EncryptionInfo", info.ToArray());
                WriteStream(root, "EncryptedPackage", packageBytes);
                root.Flush(false);
            }
            file.WriteTo(stream);
        }

        /// <summary>
        /// Writes the data spaces that name the encryption transform of the encrypted package
        /// ([MS-OFFCRYPTO] 2.1).
        /// </summary>
        private static void WriteDataSpaces(Storage dataSpaces)
        {
            WriteStream(dataSpaces, "Version", Concat(LengthPrefixed("Microsoft.Container.DataSpaces"), U32(1), U32(1), U32(1)));

            var entry = Concat(U32(1), U32(0), LengthPrefixed("EncryptedPackage"), LengthPrefixed("StrongEncryptionDataSpace"));
            WriteStream(dataSpaces, "DataSpaceMap", Concat(U32(8), U32(1), U32((uint)entry.Length + 4), entry));

            WriteStream(dataSpaces.CreateStorage("DataSpaceInfo"), "StrongEncryptionDataSpace", Concat(U32(8), U32(1), LengthPrefixed("StrongEncryptionTransform")));

            var id = LengthPrefixed("{FF9A3F03-56EF-4613-BDD5-5A41C1D07246}");
            var primary = Concat(U32((uint)(8 + id.Length)), U32(1), id, LengthPrefixed("Microsoft.Container.EncryptionTransform"), U32(1), U32(1), U32(1),
                U32(0), U32(0), U32(0), U32(4));
            var transform = dataSpaces.CreateStorage("TransformInfo").CreateStorage("StrongEncryptionTransform");
            WriteStream(transform, "\u0006Primary", primary);
        }

        private static void WriteStream(Storage storage, string name, byte[] data)
        {
            using (var cfbStream = storage.CreateStream(name))
                cfbStream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Returns the text as a UNICODE-LP-P4 structure: its length in bytes, its UTF-16
        /// characters, padded to four bytes.
        /// </summary>
        private static byte[] LengthPrefixed(string text)
        {
            var chars = Encoding.Unicode.GetBytes(text);
            var padding = (4 - chars.Length % 4) % 4;
            return Concat(U32((uint)chars.Length), chars, new byte[padding]);
        }

        private static byte[] Vector(byte[] salt, byte[] block)
        {
            using (var sha = SHA512.Create())
                return sha.ComputeHash(salt.Concat(block).ToArray()).Take(16).ToArray();
        }

        /// <summary>
        /// Encrypts the data with AES in the CBC mode, padded with zeros to the block size.
        /// </summary>
        private static byte[] Aes(byte[] key, byte[] iv, byte[] data)
        {
            var padded = new byte[(data.Length + 15) / 16 * 16];
            Array.Copy(data, padded, data.Length);
            using (var aes = System.Security.Cryptography.Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.None;
                aes.Key = key;
                aes.IV = iv;
                using (var encryptor = aes.CreateEncryptor())
                    return encryptor.TransformFinalBlock(padded, 0, padded.Length);
            }
        }

        private static byte[] U32(uint value)
        {
            return BitConverter.GetBytes(value);
        }

        private static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }
        #endregion
    }
}
