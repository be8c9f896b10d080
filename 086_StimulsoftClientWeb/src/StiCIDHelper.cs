/*
 * Builds an StiCID from the posted country name, IP address and a fixed label, encrypts its string
 * form with a constant key, and stores the result behind a fixed prefix as the callback's machine
 * name.
 */
using System.Collections;
using Stimulsoft.Base;

namespace Stimulsoft.Client.Web
{
    internal class StiCIDHelper
    {
        private const string Key = "ENCRYPTION_KEY_PLACEHOLDER";
        private const string Prefix = "PL534950";

        internal static void EncryptMachineName(Hashtable param, Hashtable callbackResult)
        {
            var encrypted = StiEncryption.Encrypt(new StiCID(param["countryName"] as string, param["ipAddress"] as string, "OnlineNavigator").SaveToString(), Key);
            callbackResult["machineName"] = Prefix + encrypted;
        }
    }
}
