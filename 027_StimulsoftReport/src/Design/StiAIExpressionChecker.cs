/*
 * Validates an expression with the report parser, using a throwaway text component as context, and
 * reports the outcome in a message box. Check wraps a brace-free expression in braces before
 * parsing. ShowInformation turns the returned exception into an error box, or shows a success
 * message when it is null.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using System;
using System.Windows.Forms;
using CheckerException = Stimulsoft.Report.Engine.StiParser.StiParserException;

namespace Stimulsoft.Report.Design
{
    internal static class StiAIExpressionChecker
    {
        /// <summary>
        /// A null result means the parser found no error, which ShowInformation reports as success.
        /// Aliases are used only when the report's designer has UseAliases set.
        /// </summary>
        public static CheckerException Check(string expression, StiReport report, Type returnType = null)
        {
            bool useAliases = report?.Designer?.UseAliases == true;
            var component = new StiText();
            if (report != null)
            {
                // Attaching the component to the first page gives the parser its report context;
                // this assumes the report has at least one page.
                component.Parent = report.Pages[0];
                component.Page = report.Pages[0];
            }

            // Only expressions that contain no brace are wrapped, so "Sum(x)" becomes "{Sum(x)}",
            // while "a {b}" is passed on unchanged.
            if (!string.IsNullOrEmpty(expression) && expression.IndexOfAny(new char[] { '{', '}' }) == -1)
            {
                if (!expression.StartsWith("{"))
                {
                    expression = "{" + expression;
                }
                if (!expression.EndsWith("}"))
                {
                    expression = expression + "}";
                }
            }

            return StiParser.CheckExpression(expression, component, useAliases, returnType);
        }

        public static void ShowInformation(CheckerException checkerException, Form owner)
        {
            string message = null;
            MessageBoxIcon icon;

            if (checkerException != null)
            {
                // BaseMessage is shown for the error text.
                message = checkerException.BaseMessage;
                icon = MessageBoxIcon.Error;
            }
            else
            {
                message = StiLocalization.Get("DraleBex", "CheckExpressionSuccess");
                icon = MessageBoxIcon.Information;
            }

            StiMessageBox.Show(owner, message, StiLocalization.Get("Buttons", "Check"), MessageBoxButtons.OK, icon);
        }
    }
}
