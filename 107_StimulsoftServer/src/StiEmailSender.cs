/*
 * Builds the display name and address for the sender of outgoing e-mails, using the configured
 * product name and SMTP sender address in every case. The entry points differ only in how they
 * find the user, and all of them end in GetByUser.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;


namespace Stimulsoft.Server
{
    internal static class StiEmailSender
    {
        #region Methods
        internal static string GetSystem(bool isSpecifySender = false, string localization = null)
        {
            return GetByUser(null, isSpecifySender, localization);
        }

        internal static string GetByUserKey(string userKey, bool isSpecifySender = false, string localization = null)
        {
            // A key that fails StiKeyHelper.IsKey gives no user, which produces the system sender.
            return GetByUser(StiKeyHelper.IsKey(userKey) ? StiUsers.Table.Get(userKey) : null, isSpecifySender, localization);
        }

        internal static string GetBySessionKey(string sessionKey, bool isSpecifySender, string localization = null)
        {
            return GetByUser(SessionKey.Do(sessionKey).User, isSpecifySender, localization);
        }
        
        internal static string GetByUser(StiUser user, bool isSpecifySender, string localization = null)
        {
            // Because && binds tighter than ||, the generic sender is used when no sender is
            // requested, when there is no user, or when both names are blank.
            if (!isSpecifySender || user == null || string.IsNullOrWhiteSpace(user.FirstName) && string.IsNullOrWhiteSpace(user.LastName))
            {
                return StiServerLicenseKey.GetProductName() + " <" + StiServerConfig.Smtp.SenderEmail + ">";
            }

            // Trim removes the gap when one name is blank: FirstName "Ann" with an empty LastName
            // gives "Ann via <product> <address>".
            var name = (user.FirstName + " " + user.LastName).Trim();
            return name + " " + GetViaStr(localization) + " " + StiServerLicenseKey.GetProductName() + " <" + StiServerConfig.Smtp.SenderEmail + ">";
        }

        private static string GetViaStr(string localization)
        {
            // Only the exact code "ru" gets the Russian word; any other value, including null or
            // "RU", gets "via".
            return localization == "ru" ? "через" : "via";
        }
        #endregion
    }
}
