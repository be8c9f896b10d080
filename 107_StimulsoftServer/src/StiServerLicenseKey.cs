/*
 * Reads and validates the server license key and derives the plan, product name and branding from
 * it. GetLicenseKey prefers the container stored as a server file. When there is none, it takes
 * one from the license table, writes it to the file and deletes the table, so later calls read the
 * file. The stored bytes are parsed first as UTF-8 text and then in binary form, and a result
 * counts only if IsValid accepts it. Nothing is cached, so each getter repeats the whole load and
 * signature check.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using Stimulsoft.Server.Objects;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Plans;

namespace Stimulsoft.Server
{
    public static class StiServerLicenseKey
    {
        public static StiPlanIdent GetPlan()
        {
            var licenseKey = GetLicenseKey();
            // A missing key and a key without PlanId both give Free.
            return licenseKey != null ? licenseKey.PlanId ?? StiPlanIdent.Free : StiPlanIdent.Free;
        }

        public static string GetProductName()
        {
            var licenseKey = GetLicenseKey();
            // A null, empty or whitespace product name falls back to the default name.
            return !string.IsNullOrWhiteSpace(licenseKey?.ProductName) ? licenseKey.ProductName : "Stimulsoft Server";
        }

        public static byte[] GetProductLogo()
        {
            var licenseKey = GetLicenseKey();
            return licenseKey?.ProductLogo;
        }

        public static byte[] GetProductFavIcon()
        {
            var licenseKey = GetLicenseKey();
            return licenseKey?.ProductFavIcon;
        }

        public static StiLicenseKey GetLicenseKey()
        {
            var licenseKeyContainer = StiServerFile.LicenseKey.GetLicenseKeyContainer();
            if (licenseKeyContainer == null)
            {
                licenseKeyContainer = StiLicenseKeys.Table.GetLicenseKeyContainer();
                // A table entry without License bytes counts as no key and is not moved to the
                // file.
                if (licenseKeyContainer == null || licenseKeyContainer.License == null)
                    return null;
                StiServerFile.LicenseKey.SetLicenseKeyContainer(licenseKeyContainer);
                StiLicenseKeys.Table.Delete();
            }
            var licenseKey = GetLicenseKey_Version2(licenseKeyContainer.License);
            if (licenseKey != null && IsValid(licenseKey))
                return licenseKey;
            // Falls back to the binary form when text parsing fails or gives a key that doesn't
            // validate.
            licenseKey = GetLicenseKey_Version1(licenseKeyContainer.License);
            return licenseKey != null && IsValid(licenseKey) ? licenseKey : null;
        }

        public static StiLicenseKey GetLicenseKey_Version2(byte[] bytes)
        {
            try
            {
                var text = Encoding.UTF8.GetString(bytes);
                return StiLicenseKey.Get(text);
            }
            catch (Exception e)
            {
                StiLog.WriteException(e);
            }
            return null;
        }

        public static StiLicenseKey GetLicenseKey_Version1(byte[] bytes)
        {
            try
            {
                return StiLicenseKey.Get(bytes);
            }
            catch (Exception e)
            {
                StiLog.WriteException(e);
            }
            return null;
        }

        /// <summary>
        /// The signature is checked over the key's own serialized bytes with Signature cleared,
        /// which is why the clone is emptied before SaveToBytes. The check uses RSA with SHA-1
        /// against the public key loaded below, and DeviceId must then exist for StiSerialIdentify.
        /// A missing or malformed Base64 signature throws, is logged, and gives false.
        /// </summary>
        public static bool IsValid(StiLicenseKey licenseKey)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(licenseKey.DeviceId))
                    return false;

                var clone = licenseKey.Clone() as StiLicenseKey;
                clone.Signature = null;

                // The 512 passed here is only the starting key size; FromXmlString then replaces
                // the key.
                using (var rsa = new RSACryptoServiceProvider(512))
                {
                    using (var hasher = new SHA1CryptoServiceProvider())
                    {
                        rsa.FromXmlString("<RSAKeyValue><Modulus>iyWINuM1TmfC9bdSA3uVpBG6cAoOakVOt+juHTCw/gxz/wQ9YZ+Dd9vzlMTFde6HAWD9DC1IvshHeyJSp8p4H3qXUKSC8n4oIn4KbrcxyLTy17l8Qpi0E3M+CI9zQEPXA6Y1Tg+8GVtJNVziSmitzZddpMFVr+6q8CRi5sQTiTs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");

                        var bytes = Convert.FromBase64String(licenseKey.Signature);
                        if (!rsa.VerifyData(clone.SaveToBytes(), hasher, bytes))
                            return false;

                        return StiSerialIdentify.Exists(licenseKey.DeviceId);
                    }
                }
            }
            catch (Exception e)
            {
                StiLog.WriteException(e);
            }
            return false;
        }
    }
}
