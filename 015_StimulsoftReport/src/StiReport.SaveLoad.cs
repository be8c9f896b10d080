using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.SaveLoad;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Saving and loading of templates: .mrt (XML, or JSON text), .mrz (the XML packed by
    /// CydeRoer) and .mrx (the packed XML encrypted with AES under a key derived from the
    /// user's password, with an HMAC that makes a wrong password fail).
    /// </summary>
    public partial class StiReport
    {
        #region Consts
        /// <summary>
        /// The first bytes of an encrypted template.
        /// </summary>
        internal static readonly byte[] EncryptedSignature = { (byte)'m', (byte)'r', (byte)'x' };

        private const byte EncryptedFormatVersion = 1;
        private const int EncryptedSaltSize = 16;
        private const int EncryptedIVSize = 16;
        private const int EncryptedMacSize = 32;
        private const int EncryptedIterations = 10000;
        #endregion

        #region Methods.Detection
        /// <summary>
        /// Returns true when the file holds a packed template or document.
        /// </summary>
        public static bool IsPackedFile(string path)
        {
            return CydeRoer.IsPacked(ReadFileStart(path));
        }

        public static bool IsPackedFile(byte[] bytes)
        {
            return CydeRoer.IsPacked(bytes);
        }

        /// <summary>
        /// Returns true when the stream, from its current position, holds packed data; the
        /// position is kept.
        /// </summary>
        public static bool IsPackedFile(Stream stream)
        {
            return CydeRoer.IsPacked(ReadStreamStart(stream));
        }

        /// <summary>
        /// Returns true when the file holds an encrypted template.
        /// </summary>
        public static bool IsEncryptedFile(string path)
        {
            return IsEncryptedFile(ReadFileStart(path));
        }

        public static bool IsEncryptedFile(byte[] bytes)
        {
            return StartsWith(bytes, EncryptedSignature);
        }

        public static bool IsEncryptedFile(Stream stream)
        {
            return IsEncryptedFile(ReadStreamStart(stream));
        }

        /// <summary>
        /// Returns true when the file holds JSON: its first character, after a byte order mark
        /// and white space, is '{'.
        /// </summary>
        public static bool IsJsonFile(string path)
        {
            return IsJsonFile(ReadFileStart(path));
        }

        public static bool IsJsonFile(byte[] bytes)
        {
            if (bytes == null) return false;

            var index = 0;
            if (bytes.Length >= 3 && bytes[0] == 0xEF && bytes[1] == 0xBB && bytes[2] == 0xBF) index = 3;

            while (index < bytes.Length && char.IsWhiteSpace((char)bytes[index])) index++;

            return index < bytes.Length && bytes[index] == (byte)'{';
        }

        public static bool IsJsonFile(Stream stream)
        {
            return IsJsonFile(ReadStreamStart(stream));
        }

        private static byte[] ReadFileStart(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return ReadStreamStart(stream);
            }
        }

        private static byte[] ReadStreamStart(Stream stream)
        {
            var buffer = new byte[256];
            var position = stream.CanSeek ? stream.Position : 0;

            var count = stream.Read(buffer, 0, buffer.Length);

            if (stream.CanSeek) stream.Position = position;

            return buffer.Take(count).ToArray();
        }
        #endregion

        #region Methods.Save
        /// <summary>
        /// Saves the template as XML to the stream.
        /// </summary>
        public void Save(Stream stream)
        {
            Save(new StiXmlReportSLService(), stream);
        }

        /// <summary>
        /// Saves the template as XML to the file.
        /// </summary>
        public void Save(string path)
        {
            Save(new StiXmlReportSLService(), path);
        }

        /// <summary>
        /// Saves the template to the stream in the format of the service.
        /// </summary>
        public void Save(StiReportSLService service, Stream stream)
        {
            service.Save(this, stream);
            IsModified = false;
        }

        /// <summary>
        /// Saves the template to the file in the format of the service.
        /// </summary>
        public void Save(StiReportSLService service, string path)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);

            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                Save(service, stream);
            }
            ReportFile = path;
        }

        /// <summary>
        /// Returns the XML of the template.
        /// </summary>
        public string SaveToString()
        {
            return BytesToString(SaveToByteArray());
        }

        /// <summary>
        /// Returns the text of UTF-8 bytes without the byte order mark that the XML writer puts first.
        /// </summary>
        internal static string BytesToString(byte[] bytes)
        {
            using (var reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Returns the XML of the template as UTF-8 bytes.
        /// </summary>
        public byte[] SaveToByteArray()
        {
            using (var stream = new MemoryStream())
            {
                Save(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Stamps the template before it is written: the time of the change, the version of the
        /// program and a new unique identifier.
        /// </summary>
        internal void SetReportSavedInfo()
        {
            ReportChanged = DateTime.Now;
            ReportVersion = StiVersion.VersionStr;
            ReportGuid = Guid.NewGuid().ToString("N");
        }
        #endregion

        #region Methods.Load
        /// <summary>
        /// Loads the template from the stream. XML, JSON and packed templates are recognised;
        /// an encrypted template needs LoadEncryptedReport with its password.
        /// </summary>
        public void Load(Stream stream)
        {
            // The format is told by the first bytes, so a stream that cannot seek back is read
            // into memory first.
            if (!stream.CanSeek)
            {
                using (var buffer = new MemoryStream())
                {
                    stream.CopyTo(buffer);
                    buffer.Position = 0;
                    Load(buffer);
                }
                return;
            }

            var start = ReadStreamStart(stream);

            if (IsEncryptedFile(start))
                throw new InvalidOperationException("The template is encrypted: it is loaded with LoadEncryptedReport and its password.");

            if (CydeRoer.IsPacked(start))
                LoadPackedReport(stream);

            else if (IsJsonFile(start))
                Load(new StiJsonReportSLService(), stream);

            else
                Load(new StiXmlReportSLService(), stream);
        }

        /// <summary>
        /// Loads the template from the file and remembers the file as ReportFile.
        /// </summary>
        public void Load(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Load(stream);
            }
            ReportFile = path;
        }

        /// <summary>
        /// Loads the template from bytes in any format that Load(Stream) recognises.
        /// </summary>
        public void Load(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                Load(stream);
            }
        }

        /// <summary>
        /// Loads the template from the stream in the format of the service.
        /// </summary>
        public void Load(StiReportSLService service, Stream stream)
        {
            service.Load(this, stream);
        }

        public void Load(StiReportSLService service, string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Load(service, stream);
            }
            ReportFile = path;
        }

        /// <summary>
        /// Loads the template from its XML or JSON text.
        /// </summary>
        public void LoadFromString(string str)
        {
            Load(Encoding.UTF8.GetBytes(str));
        }

        public Task LoadAsync(string path)
        {
            return Task.Run(() => Load(path));
        }

        public Task LoadAsync(byte[] bytes)
        {
            return Task.Run(() => Load(bytes));
        }

        /// <summary>
        /// Sets up the report after its content was read: every page knows the report, and the
        /// loaded template counts as unchanged.
        /// </summary>
        internal void OnLoaded()
        {
            foreach (StiPage page in Pages)
            {
                page.Report = this;
            }

            if (Dictionary != null) Dictionary.Report = this;

            if (string.IsNullOrEmpty(Key)) Key = StiKeyHelper.GenerateKey();

            IsModified = false;
        }
        #endregion

        #region Methods.Packed
        /// <summary>
        /// Saves the template packed (.mrz) to the stream.
        /// </summary>
        public void SavePackedReport(Stream stream)
        {
            new CydeRoedReportSLService().Save(this, stream);
        }

        /// <summary>
        /// Saves the template packed (.mrz) to the file.
        /// </summary>
        public void SavePackedReport(string path)
        {
            Save(new CydeRoedReportSLService(), path);
        }

        public byte[] SavePackedReportToByteArray()
        {
            using (var stream = new MemoryStream())
            {
                SavePackedReport(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Returns the packed template as Base64 text.
        /// </summary>
        public string SavePackedReportToString()
        {
            return Convert.ToBase64String(SavePackedReportToByteArray());
        }

        /// <summary>
        /// Loads a packed template from the stream.
        /// </summary>
        public void LoadPackedReport(Stream stream)
        {
            new CydeRoedReportSLService().Load(this, stream);
        }

        public void LoadPackedReport(string path)
        {
            LoadPackedReport(File.ReadAllBytes(path));
            ReportFile = path;
        }

        public void LoadPackedReport(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                LoadPackedReport(stream);
            }
        }

        /// <summary>
        /// Loads a packed template from the Base64 text made by SavePackedReportToString.
        /// </summary>
        public void LoadPackedReportFromString(string str)
        {
            LoadPackedReport(Convert.FromBase64String(str));
        }
        #endregion

        #region Methods.Encrypted
        /// <summary>
        /// Saves the template encrypted with the password (.mrx) to the stream.
        /// </summary>
        public void SaveEncryptedReport(Stream stream, string password)
        {
            new StiEncryptedReportSLService { Key = password ?? string.Empty }.Save(this, stream);
        }

        /// <summary>
        /// Saves the template encrypted with the password (.mrx) to the file.
        /// </summary>
        public void SaveEncryptedReport(string path, string password)
        {
            Save(new StiEncryptedReportSLService { Key = password ?? string.Empty }, path);
        }

        /// <summary>
        /// Returns the template encrypted with the password (see EncryptBytes).
        /// </summary>
        public byte[] SaveEncryptedReportToByteArray(string password)
        {
            using (var stream = new MemoryStream())
            {
                SaveEncryptedReport(stream, password);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Loads an encrypted template from the stream. A wrong password throws a
        /// CryptographicException.
        /// </summary>
        public void LoadEncryptedReport(Stream stream, string password)
        {
            new StiEncryptedReportSLService { Key = password ?? string.Empty }.Load(this, stream);
        }

        public void LoadEncryptedReport(string path, string password)
        {
            LoadEncryptedReport(File.ReadAllBytes(path), password);
            ReportFile = path;
        }

        public void LoadEncryptedReport(byte[] bytes, string password)
        {
            using (var stream = new MemoryStream(bytes))
            {
                LoadEncryptedReport(stream, password);
            }
        }

        public Task LoadEncryptedReportAsync(string path, string password)
        {
            return Task.Run(() => LoadEncryptedReport(path, password));
        }

        public Task LoadEncryptedReportAsync(byte[] bytes, string password)
        {
            return Task.Run(() => LoadEncryptedReport(bytes, password));
        }

        /// <summary>
        /// Encrypts the data with the password: the result holds the signature, the format
        /// version, the salt, the IV, the HMAC-SHA256 of the IV and the cipher text, then the
        /// cipher text (AES-256-CBC). The keys of AES and of the HMAC are derived from the
        /// password and the salt.
        /// </summary>
        internal static byte[] EncryptBytes(byte[] plain, string password, byte[] signature)
        {
            var salt = new byte[EncryptedSaltSize];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }

            byte[] aesKey, macKey;
            DeriveKeys(password, salt, out aesKey, out macKey);

            byte[] iv, cipher;
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = aesKey;
                aes.GenerateIV();
                iv = aes.IV;

                using (var encryptor = aes.CreateEncryptor())
                {
                    cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                }
            }

            var mac = ComputeMac(macKey, iv, cipher);

            using (var result = new MemoryStream())
            {
                result.Write(signature, 0, signature.Length);
                result.WriteByte(EncryptedFormatVersion);
                result.Write(salt, 0, salt.Length);
                result.Write(iv, 0, iv.Length);
                result.Write(mac, 0, mac.Length);
                result.Write(cipher, 0, cipher.Length);

                return result.ToArray();
            }
        }

        /// <summary>
        /// Reverses EncryptBytes. A wrong password, or changed data, fails the HMAC check and
        /// throws a CryptographicException before anything is decrypted.
        /// </summary>
        internal static byte[] DecryptBytes(byte[] bytes, string password, byte[] signature)
        {
            var headerSize = signature.Length + 1 + EncryptedSaltSize + EncryptedIVSize + EncryptedMacSize;
            if (!StartsWith(bytes, signature) || bytes.Length <= headerSize)
                throw new InvalidDataException("The data is not encrypted in the expected format.");

            var version = bytes[signature.Length];
            if (version != EncryptedFormatVersion)
                throw new InvalidDataException($"The encrypted data has the unknown format version {version}.");

            var offset = signature.Length + 1;
            var salt = Slice(bytes, ref offset, EncryptedSaltSize);
            var iv = Slice(bytes, ref offset, EncryptedIVSize);
            var mac = Slice(bytes, ref offset, EncryptedMacSize);
            var cipher = Slice(bytes, ref offset, bytes.Length - offset);

            byte[] aesKey, macKey;
            DeriveKeys(password, salt, out aesKey, out macKey);

            if (!AreEqual(mac, ComputeMac(macKey, iv, cipher)))
                throw new CryptographicException("The password is wrong, or the file is damaged.");

            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = aesKey;
                aes.IV = iv;

                using (var decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
                }
            }
        }

        private static bool StartsWith(byte[] bytes, byte[] signature)
        {
            if (bytes == null || bytes.Length < signature.Length) return false;

            for (var index = 0; index < signature.Length; index++)
            {
                if (bytes[index] != signature[index]) return false;
            }
            return true;
        }

        /// <summary>
        /// Derives the AES key and the HMAC key from the password and the salt (PBKDF2 with
        /// SHA-256); no password is taken as an empty one.
        /// </summary>
        private static void DeriveKeys(string password, byte[] salt, out byte[] aesKey, out byte[] macKey)
        {
            using (var derive = new Rfc2898DeriveBytes(password ?? string.Empty, salt, EncryptedIterations, HashAlgorithmName.SHA256))
            {
                aesKey = derive.GetBytes(32);
                macKey = derive.GetBytes(32);
            }
        }

        private static byte[] ComputeMac(byte[] macKey, byte[] iv, byte[] cipher)
        {
            using (var hmac = new HMACSHA256(macKey))
            {
                hmac.TransformBlock(iv, 0, iv.Length, null, 0);
                hmac.TransformFinalBlock(cipher, 0, cipher.Length);
                return hmac.Hash;
            }
        }

        /// <summary>
        /// Compares in a time that does not depend on where the arrays differ.
        /// </summary>
        private static bool AreEqual(byte[] a, byte[] b)
        {
            if (a.Length != b.Length) return false;

            var diff = 0;
            for (var index = 0; index < a.Length; index++)
            {
                diff |= a[index] ^ b[index];
            }
            return diff == 0;
        }

        private static byte[] Slice(byte[] bytes, ref int offset, int count)
        {
            var result = new byte[count];
            Array.Copy(bytes, offset, result, 0, count);
            offset += count;
            return result;
        }
        #endregion

        #region Methods.Json
        /// <summary>
        /// Returns the template as JSON text.
        /// </summary>
        public string SaveToJsonString()
        {
            return SaveToJsonInternal(StiJsonSaveMode.Report);
        }

        /// <summary>
        /// Returns the report as JSON text; in Document mode the rendered state of components
        /// is written too.
        /// </summary>
        public string SaveToJsonInternal(StiJsonSaveMode mode)
        {
            return SaveToJsonObject(mode).ToString(Formatting.Indented);
        }

        /// <summary>
        /// Returns the report as a JSON object: its properties, the dictionary, the styles and
        /// the pages (the collections keyed "0", "1"…).
        /// </summary>
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            IsSerializing = true;
            try
            {
                // A saved template is stamped; a document or a snapshot keeps its identity.
                if (mode == StiJsonSaveMode.Report)
                    SetReportSavedInfo();

                var jObject = new JObject();

                jObject.AddPropertyStringNullOrEmpty(nameof(ReportVersion), ReportVersion);
                jObject.AddPropertyStringNullOrEmpty(nameof(ReportGuid), ReportGuid);
                jObject.AddPropertyStringNullOrEmpty(nameof(Key), Key);
                jObject.AddPropertyString(nameof(ReportName), ReportName, "Report");
                jObject.AddPropertyString(nameof(ReportAlias), ReportAlias, "Report");
                jObject.AddPropertyStringNullOrEmpty(nameof(ReportAuthor), ReportAuthor);
                jObject.AddPropertyStringNullOrEmpty(nameof(ReportDescription), ReportDescription);
                jObject.AddPropertyDateTime(nameof(ReportCreated), ReportCreated);
                jObject.AddPropertyDateTime(nameof(ReportChanged), ReportChanged);
                jObject.AddPropertyEnum(nameof(ReportUnit), ReportUnit, StiReportUnitType.Centimeters);
                jObject.AddPropertyStringNullOrEmpty(nameof(Culture), Culture);
                jObject.AddPropertyEnum(nameof(ScriptLanguage), ScriptLanguage, StiReportLanguageType.CSharp);
                jObject.AddPropertyBool(nameof(UsePlatformDependentScript), UsePlatformDependentScript);
                jObject.AddPropertyEnum(nameof(CalculationMode), CalculationMode, StiCalculationMode.Compilation);
                jObject.AddPropertyEnum(nameof(EngineVersion), EngineVersion, Stimulsoft.Report.Engine.StiEngineVersion.EngineV2);
                jObject.AddPropertyEnum(nameof(NumberOfPass), NumberOfPass, StiNumberOfPass.SinglePass);
                jObject.AddPropertyBool(nameof(StoreImagesInResources), StoreImagesInResources, true);
                jObject.AddPropertyEnum(nameof(ReportCacheMode), ReportCacheMode, StiReportCacheMode.Off);
                jObject.AddPropertyBool(nameof(CacheAllData), CacheAllData);
                jObject.AddPropertyInt(nameof(StopBeforePage), StopBeforePage);
                jObject.AddPropertyBool(nameof(ConvertNulls), ConvertNulls, true);
                jObject.AddPropertyBool(nameof(RequestParameters), RequestParameters);
                jObject.AddPropertyEnum(nameof(ParameterAlignment), ParameterAlignment, StiHorAlignment.Left);
                jObject.AddPropertyInt(nameof(ParameterWidth), ParameterWidth);
                jObject.AddPropertyBool(nameof(AutoLocalizeReportOnRun), AutoLocalizeReportOnRun);
                jObject.AddPropertyBool(nameof(SaveReportInResources), SaveReportInResources);
                jObject.AddPropertyInt(nameof(PreviewSettings), PreviewSettings, 0x0FFFFFFF);
                jObject.AddPropertyStringNullOrEmpty(nameof(ExportSettingsString), ExportSettingsString);
                jObject.AddPropertyEnum(nameof(DashboardViewerSettings), DashboardViewerSettings, StiDashboardViewerSettings.Default);
                jObject.AddPropertyStringNullOrEmpty(nameof(Script), Script);
                jObject.AddPropertyJObject(nameof(PrinterSettings), SavePrinterSettingsToJsonObject());

                jObject.AddPropertyJObject(nameof(Dictionary), (Dictionary as IStiJsonReportObject)?.SaveToJsonObject(mode));
                jObject.AddPropertyJObject(nameof(Styles), StiJsonReportObjectHelper.Serialize.JObjectCollection(Styles, mode));
                jObject.AddPropertyJObject(nameof(Pages), StiJsonReportObjectHelper.Serialize.JObjectCollection(Pages, mode));

                // A document also holds the rendered pages.
                if (mode == StiJsonSaveMode.Document)
                    jObject.AddPropertyJObject(nameof(RenderedPages), StiJsonReportObjectHelper.Serialize.JObjectCollection(RenderedPages, mode));

                return jObject;
            }
            finally
            {
                IsSerializing = false;
            }
        }

        /// <summary>
        /// Loads the template from its JSON text.
        /// </summary>
        public void LoadFromJson(string json)
        {
            LoadFromJsonInternal(json);
        }

        /// <summary>
        /// Loads the report from JSON text written by SaveToJsonInternal; the registered data
        /// stays.
        /// </summary>
        public void LoadFromJsonInternal(string json)
        {
            JObject jObject;
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                jObject = JObject.Load(reader);
            }

            LoadFromJsonObject(jObject);
        }

        /// <summary>
        /// Loads the report from a JSON object written by SaveToJsonObject.
        /// </summary>
        public void LoadFromJsonObject(JObject jObject)
        {
            Clear(false);

            IsSerializing = true;
            try
            {
                foreach (var property in jObject.Properties())
                {
                    switch (property.Name)
                    {
                        case nameof(ReportVersion):
                            ReportVersion = StiJsonReportObjectHelper.DeserializeString(property);
                            break;

                        case nameof(ReportGuid):
                            ReportGuid = StiJsonReportObjectHelper.DeserializeString(property);
                            break;

                        case nameof(Key):
                            Key = StiJsonReportObjectHelper.DeserializeString(property);
                            break;

                        case nameof(ReportName):
                            ReportName = StiJsonReportObjectHelper.DeserializeString(property);
                            break;

                        case nameof(ReportAlias):
                            ReportAlias = StiJsonReportObjectHelper.DeserializeString(property);
                            break;

                        case nameof(ReportAuthor):
                            ReportAuthor = StiJsonReportObjectHelper.DeserializeString(property);
                            break;

                        case nameof(ReportDescription):
                            ReportDescription = StiJsonReportObjectHelper.DeserializeString(property);
                            break;

                        case nameof(ReportCreated):
                            ReportCreated = StiJsonReportObjectHelper.DeserializeDateTime(property);
                            break;

                        case nameof(ReportChanged):
                            ReportChanged = StiJsonReportObjectHelper.DeserializeDateTime(property);
                            break;

                        case nameof(ReportUnit):
                            ReportUnit = StiJsonReportObjectHelper.DeserializeEnum<StiReportUnitType>(property);
                            break;

                        case nameof(Culture):
                            Culture = StiJsonReportObjectHelper.DeserializeString(property);
                            break;

                        case nameof(ScriptLanguage):
                            ScriptLanguage = StiJsonReportObjectHelper.DeserializeEnum<StiReportLanguageType>(property);
                            break;

                        case nameof(UsePlatformDependentScript):
                            UsePlatformDependentScript = StiJsonReportObjectHelper.DeserializeBool(property);
                            break;

                        case nameof(CalculationMode):
                            CalculationMode = StiJsonReportObjectHelper.DeserializeEnum<StiCalculationMode>(property);
                            break;

                        case nameof(EngineVersion):
                            EngineVersion = StiJsonReportObjectHelper.DeserializeEnum<Stimulsoft.Report.Engine.StiEngineVersion>(property);
                            break;

                        case nameof(NumberOfPass):
                            NumberOfPass = StiJsonReportObjectHelper.DeserializeEnum<StiNumberOfPass>(property);
                            break;

                        case nameof(StoreImagesInResources):
                            StoreImagesInResources = StiJsonReportObjectHelper.DeserializeBool(property);
                            break;

                        case nameof(ReportCacheMode):
                            ReportCacheMode = StiJsonReportObjectHelper.DeserializeEnum<StiReportCacheMode>(property);
                            break;

                        case nameof(CacheAllData):
                            CacheAllData = StiJsonReportObjectHelper.DeserializeBool(property);
                            break;

                        case nameof(StopBeforePage):
                            StopBeforePage = StiJsonReportObjectHelper.DeserializeInt(property);
                            break;

                        case nameof(ConvertNulls):
                            ConvertNulls = StiJsonReportObjectHelper.DeserializeBool(property);
                            break;

                        case nameof(RequestParameters):
                            RequestParameters = StiJsonReportObjectHelper.DeserializeBool(property);
                            break;

                        case nameof(ParameterAlignment):
                            ParameterAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiHorAlignment>(property);
                            break;

                        case nameof(ParameterWidth):
                            ParameterWidth = StiJsonReportObjectHelper.DeserializeInt(property);
                            break;

                        case nameof(AutoLocalizeReportOnRun):
                            AutoLocalizeReportOnRun = StiJsonReportObjectHelper.DeserializeBool(property);
                            break;

                        case nameof(SaveReportInResources):
                            SaveReportInResources = StiJsonReportObjectHelper.DeserializeBool(property);
                            break;

                        case nameof(PreviewSettings):
                            PreviewSettings = StiJsonReportObjectHelper.DeserializeInt(property);
                            break;

                        case nameof(ExportSettingsString):
                            ExportSettingsString = StiJsonReportObjectHelper.DeserializeString(property);
                            break;

                        case nameof(DashboardViewerSettings):
                            DashboardViewerSettings = StiJsonReportObjectHelper.DeserializeEnum<StiDashboardViewerSettings>(property);
                            break;

                        case nameof(PrinterSettings):
                            LoadPrinterSettingsFromJsonObject((JObject)property.Value);
                            break;

                        case nameof(Script):
                            Script = StiJsonReportObjectHelper.DeserializeString(property);
                            break;

                        case nameof(Dictionary):
                            (Dictionary as IStiJsonReportObject)?.LoadFromJsonObject((JObject)property.Value);
                            break;

                        case nameof(Styles):
                            foreach (var style in CreateJsonItems<StiBaseStyle>((JObject)property.Value))
                            {
                                Styles.Add(style);
                            }
                            break;

                        case nameof(RenderedPages):
                            RenderedPages.Clear();
                            foreach (var page in CreateJsonItems<StiPage>((JObject)property.Value))
                            {
                                page.Report = this;
                                RenderedPages.Add(page);
                            }
                            IsRendered = RenderedPages.Count > 0;
                            break;

                        case nameof(Pages):
                            Pages.Clear();
                            foreach (var page in CreateJsonItems<StiPage>((JObject)property.Value))
                            {
                                page.Report = this;
                                Pages.Add(page);
                            }
                            break;
                    }
                }
            }
            finally
            {
                IsSerializing = false;
            }

            OnLoaded();
        }

        private JObject SavePrinterSettingsToJsonObject()
        {
            var jObject = new JObject();

            jObject.AddPropertyStringNullOrEmpty(nameof(StiPrinterSettings.PrinterName), PrinterSettings.PrinterName);
            jObject.AddPropertyInt(nameof(StiPrinterSettings.Copies), PrinterSettings.Copies, 1);
            jObject.AddPropertyBool(nameof(StiPrinterSettings.Collate), PrinterSettings.Collate, true);
            jObject.AddPropertyEnum(nameof(StiPrinterSettings.Duplex), PrinterSettings.Duplex, Duplex.Default);
            jObject.AddPropertyBool(nameof(StiPrinterSettings.ShowDialog), PrinterSettings.ShowDialog, true);
            jObject.AddPropertyEnum(nameof(StiPrinterSettings.PrintDialogType), PrinterSettings.PrintDialogType, StiPrintDialogType.Standard);

            return jObject;
        }

        private void LoadPrinterSettingsFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(StiPrinterSettings.PrinterName):
                        PrinterSettings.PrinterName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(StiPrinterSettings.Copies):
                        PrinterSettings.Copies = StiJsonReportObjectHelper.DeserializeInt(property);
                        break;

                    case nameof(StiPrinterSettings.Collate):
                        PrinterSettings.Collate = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(StiPrinterSettings.Duplex):
                        PrinterSettings.Duplex = StiJsonReportObjectHelper.DeserializeEnum<Duplex>(property);
                        break;

                    case nameof(StiPrinterSettings.ShowDialog):
                        PrinterSettings.ShowDialog = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(StiPrinterSettings.PrintDialogType):
                        PrinterSettings.PrintDialogType = StiJsonReportObjectHelper.DeserializeEnum<StiPrintDialogType>(property);
                        break;
                }
            }
        }

        /// <summary>
        /// Creates the items of a JSON collection: each item names its class by "Ident", and the
        /// rest of the item is read by the new object itself.
        /// </summary>
        internal static IEnumerable<T> CreateJsonItems<T>(JObject jCollection) where T : class
        {
            foreach (var jItem in jCollection.Properties().Select(p => p.Value).OfType<JObject>())
            {
                var ident = jItem["Ident"]?.ToString();
                var type = FindJsonType(ident, typeof(T));
                if (type == null)
                    throw new TypeLoadException($"The class '{ident}' of a JSON template item is not found.");

                var item = (T)Activator.CreateInstance(type);
                (item as IStiJsonReportObject)?.LoadFromJsonObject(jItem);

                yield return item;
            }
        }

        private static readonly Dictionary<string, Type> jsonTypes = new Dictionary<string, Type>();

        /// <summary>
        /// Returns the class with the short name that derives from the base type, from the
        /// loaded assemblies (pages and styles of other assemblies, such as dashboards, too). A class
        /// of another assembly goes before the engine's own class of that name (the dashboards'
        /// StiDashboard and StiTextElement before the engine's older ones).
        /// </summary>
        internal static Type FindJsonType(string ident, Type baseType)
        {
            if (string.IsNullOrEmpty(ident)) return null;

            lock (jsonTypes)
            {
                var key = baseType.FullName + ":" + ident;
                Type type;
                if (jsonTypes.TryGetValue(key, out type)) return type;

                type = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(GetLoadableTypes)
                    .Where(t => t.Name == ident && !t.IsAbstract && baseType.IsAssignableFrom(t))
                    .OrderBy(t => t.Assembly == typeof(StiReport).Assembly)
                    .FirstOrDefault();

                if (type != null) jsonTypes[key] = type;
                return type;
            }
        }

        private static IEnumerable<Type> GetLoadableTypes(System.Reflection.Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
        #endregion
    }
}
