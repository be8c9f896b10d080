using System;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using Microsoft.VisualBasic;
using Stimulsoft.Report.CodeDom;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The provider of the code of a script language: the extension of its source files, its code
    /// generator and the framework's code provider that writes and compiles it (VB for VB scripts,
    /// C# for the others).
    /// </summary>
    public class StiProviderService
    {
        #region Fields
        private readonly StiReportLanguageType languageType;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the extension of the language's source files, without the dot ("cs", "vb").
        /// </summary>
        public string FileExtension => languageType == StiReportLanguageType.VB ? "vb" : "cs";
        #endregion

        #region Methods
        /// <summary>
        /// Returns the code generator of the language.
        /// </summary>
        public StiCodeGenerator CreateGenerator()
        {
            return new StiCodeGenerator(languageType);
        }

        /// <summary>
        /// Returns the framework's code provider of the language; the caller disposes it.
        /// </summary>
        public CodeDomProvider CreateCodeProvider()
        {
            return languageType == StiReportLanguageType.VB
                ? new VBCodeProvider()
                : new CSharpCodeProvider();
        }
        #endregion

        public StiProviderService(StiReportLanguageType languageType)
        {
            this.languageType = languageType;
        }
    }
}
