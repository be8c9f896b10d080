/*
 * Email template identified by type and culture; the content is optional and null when omitted.
 */
#region Usings
using System;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiEmailTemplate
    public class StiEmailTemplate
    {
        #region Properties
        public StiEmailTemplateType Type { get; set; }

        public string Culture { get; set; }

        public string Content { get; set; }
        #endregion

        public StiEmailTemplate(StiEmailTemplateType type, string culture, string content = null)
        {
            Type = type;
            Culture = culture;
            Content = content;
        }
    }
    #endregion
}
