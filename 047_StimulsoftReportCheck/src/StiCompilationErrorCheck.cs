#region Using
using System.CodeDom.Compiler;
using Stimulsoft.Report.Helper;
#endregion Using

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Reports an error of the compilation of the report. The callers that compile the report make
    /// it from the compiler's error; the check does not look for errors itself.
    /// </summary>
    public class StiCompilationErrorCheck : StiCheck
    {
        #region Properties
        /// <summary>
        /// The error of the compiler.
        /// </summary>
        public CompilerError Error { get; set; }

        /// <summary>
        /// The name of the component whose expression caused the error, when known.
        /// </summary>
        public string ComponentName { get; set; }

        /// <summary>
        /// The name of the property of the component whose expression caused the error, when known.
        /// </summary>
        public string PropertyName { get; set; }
        #endregion

        #region Properties.Override
        public override string ShortMessage => StiLocalizationExt.Get("CheckReport", "StiCompilationErrorCheckShort");

        /// <summary>
        /// The compiler's text of the error, with its line and column when the compiler gave them.
        /// </summary>
        public override string LongMessage
        {
            get
            {
                if (Error == null) return ShortMessage;

                return Error.Line > 0
                    ? string.Format("{0} ({1},{2}): {3}", string.IsNullOrEmpty(Error.ErrorNumber) ? "Error" : Error.ErrorNumber, Error.Line, Error.Column, Error.ErrorText)
                    : Error.ErrorText;
            }
        }

        public override StiCheckStatus Status => StiCheckStatus.Error;

        public override StiCheckObjectType ObjectType => StiCheckObjectType.Report;
        #endregion

        #region Methods.Override
        /// <summary>
        /// Compilation errors come from compiling the report, not from checking it; checking finds nothing.
        /// </summary>
        public override object ProcessCheck(StiReport report, object obj)
        {
            return null;
        }
        #endregion

        public StiCompilationErrorCheck()
        {
            this.Actions.Add(new StiGoToCodeAction());
        }
    }
}
