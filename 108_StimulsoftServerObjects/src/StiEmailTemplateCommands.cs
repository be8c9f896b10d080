/*
 * Declares the commands that list, read, reset and save email templates, all limited to
 * AdministratorOnly and all derived directly from StiCommand. Get and Reset select one template by
 * Culture and StiEmailTemplateType and can include its content; FetchAll takes only the
 * IncludeContent flag.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiEmailTemplateCommands
    {
        public class FetchAll : StiCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.EmailTemplateFetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;

            #endregion

            #region Properties

            /// <summary>
            /// IncludeContent starts false, so a fetch that omits it sends false.
            /// </summary>
            public bool IncludeContent { get; set; }

            public List<StiEmailTemplate> ResultEmailTemplates { get; set; }

            #endregion
        }

        public class Get : StiCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.EmailTemplateGet;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;

            #endregion

            #region Properties

            /// <summary>
            /// Culture is a free string with no check here, and Type holds its enum's zero value
            /// unless set.
            /// </summary>
            public string Culture { get; set; }

            public bool IncludeContent { get; set; }

            public StiEmailTemplateType Type { get; set; }

            public StiEmailTemplate ResultEmailTemplate { get; set; }

            #endregion
        }

        /// <summary>
        /// Reset has exactly the same properties as Get; only its Ident differs.
        /// </summary>
        public class Reset : StiCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.EmailTemplateReset;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;

            #endregion

            #region Properties

            public string Culture { get; set; }

            public bool IncludeContent { get; set; }

            public StiEmailTemplateType Type { get; set; }

            public StiEmailTemplate ResultEmailTemplate { get; set; }

            #endregion
        }

        public class Save : StiCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.EmailTemplateSave;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;

            #endregion

            #region Properties

            public StiEmailTemplate EmailTemplate { get; set; }

            #endregion
        }
    }
}
