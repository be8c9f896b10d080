using System;

namespace Stimulsoft.Report.CodeDom
{
    /// <summary>
    /// The language of the report's script (report.Language): it gives the provider of the
    /// language's code (its file extension and code generator) and its name, which the file filters
    /// of the designer's save dialog show.
    /// </summary>
    public class StiLanguage
    {
        #region Properties
        /// <summary>
        /// Gets the language of the script.
        /// </summary>
        public StiReportLanguageType LanguageType { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the provider of the language's code.
        /// </summary>
        public StiProviderService GetProvider()
        {
            return new StiProviderService(LanguageType);
        }

        public override string ToString()
        {
            switch (LanguageType)
            {
                case StiReportLanguageType.VB:
                    return "VB.Net";

                case StiReportLanguageType.JS:
                    return "JS";

                default:
                    return "C#";
            }
        }
        #endregion

        public StiLanguage(StiReportLanguageType languageType)
        {
            this.LanguageType = languageType;
        }
    }
}
