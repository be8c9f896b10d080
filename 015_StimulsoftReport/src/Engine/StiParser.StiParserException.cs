using System;

namespace Stimulsoft.Report.Engine
{
    public partial class StiParser
    {
        /// <summary>
        /// An error found while parsing or running an expression, with the place of its source.
        /// </summary>
        public class StiParserException : Exception
        {
            #region Properties
            public ParserErrorCode ParserErrorCode { get; }

            /// <summary>
            /// The start of the wrong part in the checked expression, or -1.
            /// </summary>
            public int Position { get; }

            /// <summary>
            /// The length of the wrong part in the checked expression.
            /// </summary>
            public int Length { get; }

            /// <summary>
            /// The message of the error without the "Parser error" prefix, as the checkers show it.
            /// </summary>
            public string BaseMessage { get; }

            /// <summary>
            /// The names and values that the message of the error code is filled with (the localized
            /// text of the code in the category "Parser" holds them as {0}, {1}…), in the order of the message.
            /// </summary>
            public object[] ErrorArguments { get; }
            #endregion

            public StiParserException(string message, ParserErrorCode code, int position, int length, params object[] errorArguments)
                : base("Parser error: " + message)
            {
                this.ParserErrorCode = code;
                this.Position = position;
                this.Length = length;
                this.BaseMessage = message;
                this.ErrorArguments = errorArguments ?? new object[0];
            }
        }
    }
}
