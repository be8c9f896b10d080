/*
 * Yields the standard tokens that StiEmailTokenHelper.ApplyToMessage can fill into templates, such
 * as {FIRST-NAME} or {STYLES}. Values are computed only when enumerated, so reading STYLES loads
 * the CSS at that point.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;

using Stimulsoft.Server.Objects;


namespace Stimulsoft.Server
{
    internal static class StiEmailUserTokenHelper
    {
        #region Methods
        internal static IEnumerable<StiEmailToken> GetTokens(StiUser user)
        {
            yield return new StiEmailToken("PRODUCT", StiServerLicenseKey.GetProductName());
            yield return new StiEmailToken("SUPPORT-URL", StiServerConfig.Web.SupportUrl);
            yield return new StiEmailToken("LOGO-URL", StiServerConfig.Web.LogoUrl);
            yield return new StiEmailToken("HOME-URL", StiServerConfig.Web.HomeUrl);
            yield return new StiEmailToken("THEME-COLOR", StiThemeLoader.GetThemeColor(user));
            // Names are HTML-encoded because ApplyToMessage inserts token content as it is; with
            // no user, they are empty.
            yield return new StiEmailToken("FIRST-NAME", user != null ? WebUtility.HtmlEncode(user.FirstName) : string.Empty);
            yield return new StiEmailToken("LAST-NAME", user != null ? WebUtility.HtmlEncode(user.LastName) : string.Empty);
            yield return new StiEmailToken("USER-NAME", user != null ? WebUtility.HtmlEncode(user.UserName) : string.Empty);
            // Current UTC year, written with invariant digits.
            yield return new StiEmailToken("YEAR", DateTime.UtcNow.Year.ToString(CultureInfo.InvariantCulture));
            yield return new StiEmailToken("STYLES", StiEmailStylesHelper.Styles);
        }
        #endregion
    }
}
