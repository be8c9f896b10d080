/*
 * Renders an email from a stored HTML template chosen by workspace, type and localization. The
 * template's title becomes the subject, its style block is replaced by the STYLES token, and then
 * every token is applied to the whole body. The two short overloads fill in recipients, workspace
 * and localization and funnel into the full one.
 */
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public class StiEmailCreator
    {
        #region Methods
        internal static StiEmail CreateEmail(
            StiEmailTemplateType type,
            StiUser user,
            List<StiEmailToken> tokens,
            bool isSpecifySender)
        {
            return CreateEmail(type, user, new[] { user.UserName }, user.WorkspaceKey,
                StiUserSettingsStorages.Table.GetLocalization(user.Key), tokens, isSpecifySender);
        }

        /// <summary>
        /// Used where no user record is at hand: no user and no workspace are passed, and
        /// localization is fixed to En.
        /// </summary>
        internal static StiEmail CreateEmail(StiEmailTemplateType type, string userName,
            List<StiEmailToken> tokens, bool isSpecifySender)
        {
            return CreateEmail(type, null, new[] { userName }, null, "En", tokens, isSpecifySender);
        }

        internal static StiEmail CreateEmail(
            StiEmailTemplateType type,
            StiUser user,
            string[] to,
            string workspaceKey,
            string localization,
            List<StiEmailToken> tokens,
            bool isSpecifySender)
        {
            // Only a null localization is replaced, and the workspace's primary admin then decides
            // it.
            if (localization == null) 
                localization = StiEmailLocalizationHelper.GetLocalizationFromPrimaryAdmin(workspaceKey);

            var template = StiEmailTemplateHelper.Get(workspaceKey, type, localization);

            var title = System
                .Text
                .RegularExpressions
                .Regex
                .Match(template, @"\<title\b[^>]*\>\s*(?<Title>[\s\S]*?)\</title\>", System
                    .Text
                    .RegularExpressions
                    .RegexOptions
                    .IgnoreCase).Groups["Title"];

            // Example: for <title>   </title>, \s* takes the spaces and the group captures an
            // empty string, so the subject is the product name, and that name is then written into
            // the title element too.
            var messageTitle = !string.IsNullOrWhiteSpace(title.Value) && title.Success
                ? StiEmailTokenHelper.ApplyToMessage(title.Value, tokens)
                : StiServerLicenseKey.GetProductName();

            if (title.Success)
            {
                template = template.Remove(title.Index, title.Length);
                template = template.Insert(title.Index, messageTitle);
            }

            // The STYLES content gets its own token pass before it is inserted; the template gets
            // one more pass at the end.
            var styleValue = tokens.FirstOrDefault(t => t.Name == "STYLES").Content;
            styleValue = StiEmailTokenHelper.ApplyToMessage(styleValue, tokens);

            var style = System
                .Text
                .RegularExpressions
                .Regex
                .Match(template, @"\<style\b[^>]*\>\s*(?<Style>[\s\S]*?)\</style\>", System
                    .Text
                    .RegularExpressions
                    .RegexOptions
                    .IgnoreCase).Groups["Style"];

            if (style.Success)
            {
                template = template.Remove(style.Index, style.Length);
                template = template.Insert(style.Index, styleValue);
            }

            // The title and style edits each work at the index their own regex match reports on
            // the current template, so this final pass also covers the inserted subject and
            // styles.
            template = StiEmailTokenHelper.ApplyToMessage(template, tokens);

            return new StiEmail
            {
                Subject = messageTitle,
                Body = template,
                From = StiEmailSender.GetByUser(user, isSpecifySender, localization),
                To = StiEmailSplitter.Split(to)
            };
        }
        #endregion
    }
}
