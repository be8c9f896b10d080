/*
 * Defines the AI actions as sealed StiAIAction subclasses inside one static container. Each action
 * supplies three things: an ActionId, a fixed UserMessage, and GetAIMessage, which builds the
 * prompt text from an optional parameter. Most actions ignore the parameter and return constant
 * text. The two Blockly conversions are the exception: they put the parameter into the prompt, and
 * each expects a different shape of parameter.
 */
using Stimulsoft.Base.DraleBex;
using System;

namespace Stimulsoft.Server.Objects.DraleBex
{
    /// <summary>
    /// The static container has no state of its own. It only groups the action classes, and each
    /// one is instantiated on its own.
    /// </summary>
    public static class StiAIActions
    {
        public sealed class CheckEventScript : StiAIAction
        {
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.CheckEventScript;
            public override string UserMessage => "Check the script for correctness.";

            /// <summary>
            /// The param is ignored, so any value, including null, gives the same constant prompt.
            /// </summary>
            public override string GetAIMessage(object param)
            {
                return $"Check the current script for correctness.";
            }
        }

        public sealed class CheckIntTextAndExpression : StiAIAction
        {
            /// <summary>
            /// CheckIntTextAndExpression and CheckTextAndExpression return identical texts and
            /// differ only in the ActionId they report.
            /// </summary>
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.FixIntTextAndExpression;
            public override string UserMessage => "Check the current expression for correctness.";

            public override string GetAIMessage(object param)
            {
                return $"Check the current expression for correctness.";
            }
        }

        public sealed class CheckQuery : StiAIAction
        {
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.CheckQuery;
            public override string UserMessage => "Check the SQL query for correctness.";

            public override string GetAIMessage(object param)
            {
                return $"Check the current query for correctness.";
            }
        }

        public sealed class CheckTextAndExpression : StiAIAction
        {
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.FixTextAndExpression;
            public override string UserMessage => "Check the current expression for correctness.";

            /// <summary>
            /// The param is ignored here as well, so the prompt does not depend on the caller's
            /// input.
            /// </summary>
            public override string GetAIMessage(object param)
            {
                return $"Check the current expression for correctness.";
            }
        }

        public sealed class CheckTextFormat : StiAIAction
        {
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.CheckTextFormat;
            public override string UserMessage => "Check the string format for correctness.";

            public override string GetAIMessage(object param)
            {
                // The prompt asks for a corrected version when errors are found, which UserMessage
                // does not mention.
                return $"Check the format string for correctness. If there are errors, show the corrected version.";
            }
        }

        public sealed class ConvertBlocklyToEventScript : StiAIAction
        {
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.ConvertBlocklyToEventScript;

            /// <summary>
            /// Only UserMessage reads ScriptLanguage. GetAIMessage takes the language from its
            /// parameter instead, so the two texts name the same language only if the caller sets
            /// both to match.
            /// </summary>
            public string ScriptLanguage { get; set; }

            /// <summary>
            /// If ScriptLanguage is null, C# concatenation treats it as empty, giving "Convert the
            /// Blocks script to  script.".
            /// </summary>
            public override string UserMessage => "Convert the Blocks script to " + ScriptLanguage + " script.";

            public override string GetAIMessage(object param)
            {
                // param must be an object[] with at least two items: index 0 is the target
                // language and index 1 is the Blockly script. Another type throws
                // InvalidCastException, a shorter array throws IndexOutOfRangeException, and a
                // null param throws NullReferenceException on indexing. Example: { "C#", "<xml/>"
                // } yields "Convert the Blockly script (by Google) to the C# language:" followed
                // by a line break and "<xml/>".
                var parameters = (object[])param;
                // Environment.NewLine is "\r\n" on Windows and "\n" on most other platforms, so
                // the prompt's line break varies by host.
                return $"Convert the Blockly script (by Google) to the {parameters[0]} language:{Environment.NewLine}{parameters[1]}";
            }
        }

        public sealed class ConvertToBlockly : StiAIAction
        {
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.ConvertToBlockly;
            public override string UserMessage => "Convert the script to Blocks.";

            /// <summary>
            /// param is interpolated through its ToString, and null becomes empty text. Example:
            /// "C#" gives "Convert the current script in C# to Blockly (from Google)."
            /// </summary>
            public override string GetAIMessage(object param)
            {
                return $"Convert the current script in {param} to Blockly (from Google).";
            }
        }

        public sealed class ExplainQuery : StiAIAction
        {
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.ExplainQuery;
            public override string UserMessage => "What does this SQL query do?";

            public override string GetAIMessage(object param)
            {
                return $"What does the current query do?";
            }
        }

        public sealed class FixCalcColumnExpression : StiAIAction
        {
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.FixCalcColumnExpression;
            public override string UserMessage => "Check the current expression and correct the errors.";

            public override string GetAIMessage(object param)
            {
                return $"Check the current expression and correct the errors.";
            }
        }

        /// <summary>
        /// FixOnlyExpression and FixCalcColumnExpression return identical texts; only their
        /// ActionId differs.
        /// </summary>
        public sealed class FixOnlyExpression : StiAIAction
        {
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.FixExpression;
            public override string UserMessage => "Check the current expression and correct the errors.";

            public override string GetAIMessage(object param)
            {
                return $"Check the current expression and correct the errors.";
            }
        }

        /// <summary>
        /// Both texts and the identifier concern the connection string, and the param is ignored.
        /// </summary>
        public sealed class FixSqlConnectionQuery : StiAIAction
        {
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.FixConnectionString;
            public override string UserMessage => "Fix the connection string.";

            public override string GetAIMessage(object param)
            {
                return $"Fix the connection string.";
            }
        }

        public sealed class GenerateNewQuery : StiAIAction
        {
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.GenerateNewQuery;
            public override string UserMessage => "Generate an SQL query to the table using the current columns and parameters.";

            public override string GetAIMessage(object param)
            {
                return $"Generate an SQL query to the table using the current columns and parameters.";
            }
        }

        public sealed class OptimizeQuery : StiAIAction
        {
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.OptimizeQuery;
            public override string UserMessage => "Optimize the sql query.";

            public override string GetAIMessage(object param)
            {
                return $"Optimize the sql query.";
            }
        }

        public sealed class ShowExamplesSqlConnectionQuery : StiAIAction
        {
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.ShowExamplesConnectionString;
            public override string UserMessage => "Show examples of connection strings.";

            /// <summary>
            /// The prompt fixes the count of examples at five and asks for this database's kind,
            /// while UserMessage gives neither.
            /// </summary>
            public override string GetAIMessage(object param)
            {
                return $"Show 5 examples of connection strings for this database.";
            }
        }

        public sealed class UserFunctionCheckScript : StiAIAction
        {
            public override StiAIButtonActionId ActionId => StiAIButtonActionId.UserFunctionCheckScript;
            public override string UserMessage => "Check the script for correctness.";

            /// <summary>
            /// The prompt asks for errors to be fixed, while UserMessage only asks for a check.
            /// </summary>
            public override string GetAIMessage(object param)
            {
                return $"Check the function script for errors and fix them if there are any.";
            }
        }
    }
}
