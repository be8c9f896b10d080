using System;

namespace Stimulsoft.Report.CodeDom
{
    /// <summary>
    /// The code generator of a script language: the designer asks it for the keyword that declares
    /// the report's class, to rename the class in the script when the report's name changes.
    /// </summary>
    public class StiCodeGenerator
    {
        #region Fields
        private readonly StiReportLanguageType languageType;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the keyword that declares a class in the language ("class", "Class" in VB).
        /// </summary>
        public string GetClassKeyword()
        {
            return languageType == StiReportLanguageType.VB ? "Class" : "class";
        }
        #endregion

        public StiCodeGenerator(StiReportLanguageType languageType)
        {
            this.languageType = languageType;
        }
    }
}
