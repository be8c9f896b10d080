namespace Stimulsoft.Report.Engine
{
    public partial class StiParser
    {
        /// <summary>
        /// The commands of the compiled (postfix) form of an expression.
        /// </summary>
        public enum StiAsmCommandType
        {
            /// <summary>Pushes Parameter1: a constant, or the compiled code of a totals argument.</summary>
            PushValue,
            /// <summary>Pushes the value of the report variable named Parameter1.</summary>
            PushVariable,
            /// <summary>Pushes the value of the system variable named Parameter1.</summary>
            PushSystemVariable,
            /// <summary>Pushes the component Parameter1; Parameter2 is the data band it aggregates over.</summary>
            PushComponent,
            /// <summary>Pushes the current value of the data column Parameter1 ("Source.Column").</summary>
            PushDataSourceField,
            /// <summary>Calls the function Parameter1 (StiFunctionType) with ArgsCount arguments.</summary>
            PushFunction,
            /// <summary>Calls the static method Parameter2 of the type Parameter1 with ArgsCount arguments.</summary>
            PushStaticMethod,
            /// <summary>Reads the static property or field Parameter2 of the type Parameter1.</summary>
            PushStaticProperty,
            /// <summary>Calls the method Parameter1 of the value under the ArgsCount arguments.</summary>
            PushMethod,
            /// <summary>Reads the property or field Parameter1 of the value on the stack.</summary>
            PushProperty,
            /// <summary>Reads the indexer of the value under the index.</summary>
            PushIndex,

            Add,
            Sub,
            Mult,
            Div,
            Mod,
            Neg,
            Not,
            CompareEqual,
            CompareNotEqual,
            CompareLeft,
            CompareLeftEqual,
            CompareRight,
            CompareRightEqual,
            /// <summary>Logical and; Parameter1 is the code of the right side, run only when the left side is true.</summary>
            And,
            /// <summary>Logical or; Parameter1 is the code of the right side, run only when the left side is false.</summary>
            Or,
            /// <summary>The ?: operator; Parameter1 and Parameter2 are the codes of both branches.</summary>
            Ternary,
            /// <summary>Converts the value on the stack to the type Parameter1.</summary>
            Cast
        }
    }
}
