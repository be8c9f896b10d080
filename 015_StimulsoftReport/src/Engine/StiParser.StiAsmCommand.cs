namespace Stimulsoft.Report.Engine
{
    public partial class StiParser
    {
        /// <summary>
        /// One command of a compiled expression.
        /// </summary>
        public class StiAsmCommand
        {
            #region Properties
            public StiAsmCommandType Type { get; set; }

            public object Parameter1 { get; set; }

            public object Parameter2 { get; set; }

            /// <summary>
            /// The number of stack values a function or method call takes.
            /// </summary>
            public int ArgsCount { get; set; }

            /// <summary>
            /// True for a totals call written as Totals.X(...); the aggregates registry leaves it alone.
            /// </summary>
            public bool IsTotalsCall { get; set; }

            /// <summary>
            /// True for the component of a totals call that the expression did not name (the band of the text).
            /// </summary>
            public bool IsImplicitComponent { get; set; }

            /// <summary>
            /// The position of the command's source in the expression.
            /// </summary>
            public int Position { get; set; } = -1;
            #endregion

            public override string ToString()
            {
                return $"{Type} {Parameter1} {Parameter2}";
            }

            public StiAsmCommand(StiAsmCommandType type, object parameter1 = null, object parameter2 = null, int argsCount = 0)
            {
                this.Type = type;
                this.Parameter1 = parameter1;
                this.Parameter2 = parameter2;
                this.ArgsCount = argsCount;
            }
        }
    }
}
