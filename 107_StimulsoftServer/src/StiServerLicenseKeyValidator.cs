/*
 * Loads the stored license container and returns its key only when it parses and verifies. Parsing
 * tries the UTF-8 text form first and then the raw byte form; each parser logs a failure and
 * returns null. IsValid checks the device id, the RSA signature and the device's presence, and
 * returns false on any exception.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Stimulsoft.Server
{
    public static class StiServerLicenseKeyValidator
    {
        public static Stimulsoft.Base.Licenses.StiLicenseKey GetLicenseKey()
        {
            var container = StiLicenseKeys.Table.GetLicenseKeyContainer();
            // No container or no license bytes means no key, which StiLicenseKeyExt.Refresh turns
            // into the trial plan.
            if (container == null || container.License == null) 
                return null;

            var key = GetLicenseKey_Version2(container.License);
            if (key != null && IsValid(key)) 
                return key;

            // This runs when the text form fails to parse or verify; the same bytes are retried in
            // the binary form.
            key = GetLicenseKey_Version1(container.License);
            if (key != null && IsValid(key))   
                return key;

            return null;
        }

        public static Base.Licenses.StiLicenseKey GetLicenseKey_Version2(byte[] bytes)
        {
            try
            {
                return Base.Licenses.StiLicenseKey.Get(System.Text.Encoding.UTF8.GetString(bytes));
            }
            catch (Exception ex)
            {
                StiLog.WriteException(ex);
            }
            return null;
        }

        public static Base.Licenses.StiLicenseKey GetLicenseKey_Version1(byte[] bytes)
        {
            try
            {
                return Base.Licenses.StiLicenseKey.Get(bytes);
            }
            catch (Exception ex)
            {
                StiLog.WriteException(ex);
            }
            return null;
        }

        public static bool IsValid(Base.Licenses.StiLicenseKey licenseKey)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(licenseKey.DeviceId))
                    return false;

                var licenseKeyClone = licenseKey.Clone() as Base.Licenses.StiLicenseKey;
                // Verification covers the key serialized with its Signature cleared, since the
                // signature cannot cover itself.
                licenseKeyClone.Signature = null;

                using (var RsaProvider = new RSACryptoServiceProvider(512))
                using (var shaProvider = new SHA1CryptoServiceProvider())
                {
                    RsaProvider.FromXmlString("<RSAKeyValue><Modulus>iyWINuM1TmfC9bdSA3uVpBG6cAoOakVOt+juHTCw/gxz/wQ9YZ+Dd9vzlMTFde6HAWD9DC1IvshHeyJSp8p4H3qXUKSC8n4oIn4KbrcxyLTy17l8Qpi0E3M+CI9zQEPXA6Y1Tg+8GVtJNVziSmitzZddpMFVr+6q8CRi5sQTiTs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>");
                    // A null or malformed Signature makes this throw, and the catch turns that
                    // into false.
                    var signatureByte = Convert.FromBase64String(licenseKey.Signature);

                    if (!RsaProvider.VerifyData(licenseKeyClone.SaveToBytes(), shaProvider, signatureByte))
                        return false;

                    // A correctly signed key is still rejected unless StiSerialIdentify.Exists
                    // accepts its device id.
                    return StiSerialIdentify.Exists(licenseKey.DeviceId);
                }
            }
            catch (Exception ex)
            {
                StiLog.WriteException(ex);
            }
            return false;
        }
    }
}
