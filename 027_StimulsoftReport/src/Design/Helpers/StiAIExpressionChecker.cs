/*
 * Validates a report expression with the report parser and shows the outcome in a message box.
 * Check builds a temporary text component attached to the report's first page, so the parser has a
 * context, and returns the parser's exception or null. ShowInformation takes that result and shows
 * either the error message or a success notice.
 */
using System;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Engine;
using static Stimulsoft.Report.Engine.StiParser;

namespace Stimulsoft.Report.Design.Helpers
{
    internal static class StiAIExpressionChecker
    {
        public static StiParserException Check(string expression, StiReport report, Type returnType = null)
        {
            // Aliases are used only when the report is open in a designer that has them turned on;
            // a null report yields false.
            var useAliases = report?.Designer != null && report.Designer.UseAliases;
            var text = new StiText();
            if (report != null)
            {
                text.Parent = report.Pages[0];
                text.Page = report.Pages[0];
            }

            // An expression with no braces at all is wrapped as one braced expression, e.g.
            // "Sum(1,2)" becomes "{Sum(1,2)}". Text that already contains any brace is passed on
            // as is.
            if (!string.IsNullOrEmpty(expression) && expression.IndexOfAny(new[] { '{', '}' }) == -1)
            {
                if (!expression.StartsWith("{"))
                    expression = "{" + expression;

                if (!expression.EndsWith("}"))
                    expression += "}";
            }

            return StiParser.CheckExpression(expression, text, useAliases, returnType);
        }

        public static void ShowInformation(StiParserException checkerException, Form owner)
        {
            string messageText = null;
            MessageBoxIcon messageBoxIcon;
            if (checkerException != null)
            {
                messageText = checkerException.BaseMessage;
                messageBoxIcon = MessageBoxIcon.Hand;
            }
            else
            {
                messageText = StiLocalization.Get("DraleBex", "CheckExpressionSuccess");
                messageBoxIcon = MessageBoxIcon.Information;
            }

            StiMessageBox.Show(
                owner,
                messageText,
                StiLocalization.Get("Buttons", "Check"),
                MessageBoxButtons.OK,
                messageBoxIcon);
        }
    }
}
