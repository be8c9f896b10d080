#region Using directives
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The standard security handler of PDF (ISO 32000): computes the entries of the encryption
    /// dictionary from the passwords and the user's rights, and encrypts the strings and streams of
    /// each object with RC4 (revisions 2 and 3) or AES (revisions 4, 5 and 6).
    /// </summary>
    public sealed class StiPdfSecurity
    {
        #region Fields
        private static readonly byte[] padding =
        {
            0x28, 0xBF, 0x4E, 0x5E, 0x4E, 0x75, 0x8A, 0x41, 0x64, 0x00, 0x4E, 0x56, 0xFF, 0xFA, 0x01, 0x08,
            0x2E, 0x2E, 0x00, 0xB6, 0xD0, 0x68, 0x3E, 0x80, 0x2F, 0x0C, 0xA9, 0xFE, 0x64, 0x53, 0x69, 0x7A
        };

        private readonly int revision;
        private readonly int permissions;
        private readonly byte[] key;
        private readonly byte[] ownerKey;
        private readonly byte[] userKey;
        private readonly byte[] ownerEncryptedKey;
        private readonly byte[] userEncryptedKey;
        private readonly byte[] perms;
        private readonly RandomNumberGenerator random = RandomNumberGenerator.Create();
        #endregion

        #region Properties
        /// <summary>
        /// Gets whether the objects are encrypted with AES.
        /// </summary>
        public bool IsAes => revision >= 4;

        /// <summary>
        /// Gets the version of PDF that the encryption needs.
        /// </summary>
        public string PdfVersion => revision >= 5 ? "1.7" : revision == 4 ? "1.6" : "1.4";
        #endregion

        #region Methods
        /// <summary>
        /// Returns the encryption dictionary.
        /// </summary>
        public string GetDictionary()
        {
            var sb = new StringBuilder("<< /Filter /Standard ");
            switch (revision)
            {
                case 2:
                    sb.Append("/V 1 /R 2 /Length 40 ");
                    break;

                case 3:
                    sb.Append("/V 2 /R 3 /Length 128 ");
                    break;

                case 4:
                    sb.Append("/V 4 /R 4 /Length 128 /CF << /StdCF << /AuthEvent /DocOpen /CFM /AESV2 /Length 16 >> >> /StmF /StdCF /StrF /StdCF ");
                    break;

                default:
                    sb.Append($"/V 5 /R {revision} /Length 256 /CF << /StdCF << /AuthEvent /DocOpen /CFM /AESV3 /Length 32 >> >> /StmF /StdCF /StrF /StdCF ");
                    sb.Append($"/OE <{Hex(ownerEncryptedKey)}> /UE <{Hex(userEncryptedKey)}> /Perms <{Hex(perms)}> ");
                    break;
            }
            sb.Append($"/O <{Hex(ownerKey)}> /U <{Hex(userKey)}> /P {permissions} >>");
            return sb.ToString();
        }

        /// <summary>
        /// Encrypts the data of a string or stream of the object.
        /// </summary>
        public byte[] Encrypt(byte[] data, int number)
        {
            if (revision >= 5)
                return EncryptAes(key, data);

            var objectKey = new byte[key.Length + (revision == 4 ? 9 : 5)];
            Array.Copy(key, objectKey, key.Length);
            objectKey[key.Length] = (byte)number;
            objectKey[key.Length + 1] = (byte)(number >> 8);
            objectKey[key.Length + 2] = (byte)(number >> 16);
            if (revision == 4)
                Encoding.ASCII.GetBytes("sAlT", 0, 4, objectKey, key.Length + 5);

            byte[] hash;
            using (var md5 = MD5.Create())
                hash = md5.ComputeHash(objectKey);
            var size = Math.Min(key.Length + 5, 16);
            var finalKey = hash.Take(size).ToArray();

            return revision == 4 ? EncryptAes(finalKey, data) : Rc4(finalKey, data);
        }

        private byte[] EncryptAes(byte[] aesKey, byte[] data)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = aesKey;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                var iv = new byte[16];
                random.GetBytes(iv);
                aes.IV = iv;
                using (var encryptor = aes.CreateEncryptor())
                {
                    var encrypted = encryptor.TransformFinalBlock(data, 0, data.Length);
                    return iv.Concat(encrypted).ToArray();
                }
            }
        }

        /// <summary>
        /// Stands in for the Windows certificate picker (CryptUI), which is not here: no certificate is chosen,
        /// so the thumbprint, subject and issuer are null.
        /// </summary>
        public static string GetCertificateThumbprintFromCryptoUI(bool useLocalMachine, out string subject, out string issuer)
        {
            subject = null;
            issuer = null;
            return null;
        }

        private static byte[] Rc4(byte[] rc4Key, byte[] data)
        {
            var s = new byte[256];
            for (var i = 0; i < 256; i++) s[i] = (byte)i;
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + s[i] + rc4Key[i % rc4Key.Length]) & 0xFF;
                var t = s[i];
                s[i] = s[j];
                s[j] = t;
            }

            var result = new byte[data.Length];
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 0xFF;
                j = (j + s[i]) & 0xFF;
                var t = s[i];
                s[i] = s[j];
                s[j] = t;
                result[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 0xFF]);
            }
            return result;
        }

        private static byte[] Pad(string password)
        {
            var bytes = Encoding.GetEncoding(1252).GetBytes(password ?? string.Empty);
            var result = new byte[32];
            var length = Math.Min(32, bytes.Length);
            Array.Copy(bytes, result, length);
            Array.Copy(padding, 0, result, length, 32 - length);
            return result;
        }

        private static byte[] Md5(params byte[][] parts)
        {
            using (var md5 = MD5.Create())
                return md5.ComputeHash(parts.SelectMany(p => p).ToArray());
        }

        /// <summary>
        /// Returns the permissions flags (ISO 32000, table 22) of the rights.
        /// </summary>
        private static int GetPermissions(StiUserAccessPrivileges privileges, int revision)
        {
            var value = unchecked((int)0xFFFFF0C0);
            if (revision == 2) value |= 0xF00;
            if ((privileges & StiUserAccessPrivileges.PrintDocument) != 0) value |= revision == 2 ? 4 : 4 | 0x800;
            if ((privileges & StiUserAccessPrivileges.ModifyContents) != 0) value |= revision == 2 ? 8 : 8 | 0x400;
            if ((privileges & StiUserAccessPrivileges.CopyTextAndGraphics) != 0) value |= revision == 2 ? 16 : 16 | 0x200;
            if ((privileges & StiUserAccessPrivileges.AddOrModifyTextAnnotations) != 0) value |= revision == 2 ? 32 : 32 | 0x100;
            return value;
        }

        /// <summary>
        /// The hash of a password of revisions 5 and 6 (ISO 32000-2, algorithm 2.B; a single SHA-256
        /// in revision 5).
        /// </summary>
        private static byte[] Hash(byte[] password, byte[] salt, byte[] userKeyData, int revision)
        {
            byte[] k;
            using (var sha = SHA256.Create())
                k = sha.ComputeHash(password.Concat(salt).Concat(userKeyData).ToArray());
            if (revision == 5) return k;

            for (var round = 0; ; round++)
            {
                var block = password.Concat(k).Concat(userKeyData).ToArray();
                var k1 = new byte[block.Length * 64];
                for (var i = 0; i < 64; i++) Array.Copy(block, 0, k1, i * block.Length, block.Length);

                byte[] e;
                using (var aes = Aes.Create())
                {
                    aes.Mode = CipherMode.CBC;
                    aes.Padding = PaddingMode.None;
                    aes.Key = k.Take(16).ToArray();
                    aes.IV = k.Skip(16).Take(16).ToArray();
                    using (var encryptor = aes.CreateEncryptor())
                        e = encryptor.TransformFinalBlock(k1, 0, k1.Length);
                }

                var sum = 0;
                for (var i = 0; i < 16; i++) sum += e[i];
                switch (sum % 3)
                {
                    case 0: using (var sha = SHA256.Create()) k = sha.ComputeHash(e); break;
                    case 1: using (var sha = SHA384.Create()) k = sha.ComputeHash(e); break;
                    default: using (var sha = SHA512.Create()) k = sha.ComputeHash(e); break;
                }

                if (round >= 63 && e[e.Length - 1] <= round + 1 - 32) break;
            }
            return k.Take(32).ToArray();
        }

        private static byte[] AesNoPadding(byte[] aesKey, byte[] data, CipherMode mode)
        {
            using (var aes = Aes.Create())
            {
                aes.Mode = mode;
                aes.Padding = PaddingMode.None;
                aes.Key = aesKey;
                aes.IV = new byte[16];
                using (var encryptor = aes.CreateEncryptor())
                    return encryptor.TransformFinalBlock(data, 0, data.Length);
            }
        }

        private static string Hex(byte[] data)
        {
            return BitConverter.ToString(data).Replace("-", string.Empty);
        }
        #endregion

        /// <summary>
        /// Makes the security of a document with the passwords, the rights of the user, the length
        /// of the key and the first part of the file's ID.
        /// </summary>
        public StiPdfSecurity(string userPassword, string ownerPassword, StiUserAccessPrivileges privileges, StiPdfEncryptionKeyLength keyLength, byte[] fileId)
        {
            userPassword = userPassword ?? string.Empty;
            // Without an owner's password the rights hold all the same: the owner's is then the
            // user's, or a random one when the user has none either.
            if (string.IsNullOrEmpty(ownerPassword)) ownerPassword = userPassword.Length > 0 ? userPassword : Guid.NewGuid().ToString("N");

            switch (keyLength)
            {
                case StiPdfEncryptionKeyLength.Bit40: revision = 2; break;
                case StiPdfEncryptionKeyLength.Bit128: revision = 3; break;
                case StiPdfEncryptionKeyLength.Bit128_r4: revision = 4; break;
                case StiPdfEncryptionKeyLength.Bit256_r5: revision = 5; break;
                default: revision = 6; break;
            }
            permissions = GetPermissions(privileges, revision);
            var p = BitConverter.GetBytes(permissions);

            if (revision >= 5)
            {
                key = new byte[32];
                random.GetBytes(key);
                var user = Encoding.UTF8.GetBytes(userPassword).Take(127).ToArray();
                var owner = Encoding.UTF8.GetBytes(ownerPassword).Take(127).ToArray();

                var salts = new byte[32];
                random.GetBytes(salts);
                var userValidation = salts.Take(8).ToArray();
                var userKeySalt = salts.Skip(8).Take(8).ToArray();
                var ownerValidation = salts.Skip(16).Take(8).ToArray();
                var ownerKeySalt = salts.Skip(24).Take(8).ToArray();

                userKey = Hash(user, userValidation, new byte[0], revision).Concat(userValidation).Concat(userKeySalt).ToArray();
                userEncryptedKey = AesNoPadding(Hash(user, userKeySalt, new byte[0], revision), key, CipherMode.CBC);
                ownerKey = Hash(owner, ownerValidation, userKey, revision).Concat(ownerValidation).Concat(ownerKeySalt).ToArray();
                ownerEncryptedKey = AesNoPadding(Hash(owner, ownerKeySalt, userKey, revision), key, CipherMode.CBC);

                var block = new byte[16];
                Array.Copy(p, block, 4);
                block[4] = block[5] = block[6] = block[7] = 0xFF;
                block[8] = (byte)'T';
                block[9] = (byte)'a';
                block[10] = (byte)'d';
                block[11] = (byte)'b';
                random.GetBytes(block, 12, 4);
                perms = AesNoPadding(key, block, CipherMode.ECB);
                return;
            }

            var length = revision == 2 ? 5 : 16;

            // The owner's entry: the user's padded password encrypted with the key of the owner's.
            var ownerHash = Md5(Pad(ownerPassword));
            if (revision >= 3)
                for (var i = 0; i < 50; i++) ownerHash = Md5(ownerHash);
            var ownerRc4Key = ownerHash.Take(length).ToArray();
            ownerKey = Rc4(ownerRc4Key, Pad(userPassword));
            if (revision >= 3)
            {
                for (var i = 1; i <= 19; i++)
                    ownerKey = Rc4(ownerRc4Key.Select(b => (byte)(b ^ i)).ToArray(), ownerKey);
            }

            // The file key.
            var keyHash = Md5(Pad(userPassword), ownerKey, p, fileId);
            if (revision >= 3)
                for (var i = 0; i < 50; i++) keyHash = Md5(keyHash.Take(length).ToArray());
            key = keyHash.Take(length).ToArray();

            // The user's entry.
            if (revision == 2)
            {
                userKey = Rc4(key, padding);
            }
            else
            {
                var value = Rc4(key, Md5(padding, fileId));
                for (var i = 1; i <= 19; i++)
                    value = Rc4(key.Select(b => (byte)(b ^ i)).ToArray(), value);
                userKey = value.Concat(new byte[16]).ToArray();
            }
        }
    }
}
