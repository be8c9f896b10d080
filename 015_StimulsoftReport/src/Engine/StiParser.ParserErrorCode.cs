namespace Stimulsoft.Report.Engine
{
    public partial class StiParser
    {
        /// <summary>
        /// The kinds of errors the parser reports.
        /// </summary>
        public enum ParserErrorCode
        {
            SyntaxError,
            UnexpectedSymbol,
            NameDoesNotExistInCurrentContext,
            FieldMethodOrPropertyNotFound,
            ItemDoesNotContainDefinition,
            FunctionHasInvalidArguments,
            DivisionByZero,
            OperatorCannotBeApplied
        }
    }
}
