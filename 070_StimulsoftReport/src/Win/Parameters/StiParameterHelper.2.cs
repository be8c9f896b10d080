/*
 * Shared helpers for the WinForms request-from-user parameter panel. They raise the width event
 * for a new request dialog and evaluate a variable's expression to a default text. They create
 * labels and the required-field asterisk, fit drop-down and list widths to their items, and map
 * report horizontal alignment to WinForms enums. All methods are static and keep no state. When
 * the ComboBoxDropDownAutoWidth option is off, the width-fitting methods leave widths as they are.
 */
#region Using directives

using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;

#endregion

namespace Stimulsoft.Report.Win.Parameters
{
    internal sealed class StiParameterHelper
    {
        #region Static Methods
        /// <summary>
        /// Lets global NewRequestFromUserDialogCreating handlers change the dialog width. The
        /// returned width is whatever the event args hold after the handlers run.
        /// </summary>
        public static int NewRequestProcessing(StiVariable variable, int currentWidth)
        {
            var eventArgs = new StiNewRequestFromUserDialogCreatingEventArgs(variable, currentWidth);
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(eventArgs);

            return eventArgs.Width;
        }

        public static string ParseVariableExpression(StiVariable variable, StiReport report, string defaultValue)
        {
            try
            {
                var text = CreateExpressionParserText(report);
                // Wrapping the value in braces makes the parser treat it as an expression, so a
                // Value of Today is parsed as {Today}. A null parse result yields null rather than
                // defaultValue.
                defaultValue = StiScriptHelper.ParseTextValue($"{{{variable.Value}}}", text)?.ToString();
            }
            catch
            {
                // On any parse failure, the report's current value of the variable wins. If that
                // value is null, the passed-in default is returned unchanged.
                if (report[variable.Name] != null)
                    defaultValue = report[variable.Name].ToString();
            }

            return defaultValue;
        }

        public static StiText CreateExpressionParserText(StiReport report)
        {
            // This throwaway text component gives the parser a report and, when the report has
            // pages, its first page as context. With no report or no pages, Page stays null.
            var text = new StiText { Name = "**VariableRequestFromUser**" };
            text.Page = report?.Pages?.Count > 0 ? report.Pages[0] : null;
            text.Report = report;

            return text;
        }

        public static Label CreateLabel(string text) =>
            CreateLabel(text, false);

        public static Label CreateLabel(string text, bool isRequired)
        {
            var label = new Label
            {
                ForeColor = StiUX.Foreground,
                AutoSize = false,
                Text = text
            };

            // AutoSize is off, so the width is set by hand from the text measured in the label's
            // own font. The height stays at the default.
            int width = TextRenderer.MeasureText(text, label.Font).Width;
            label.Width = width;

            return label;
        }

        public static Label CreateRequiredIndicator()
        {
            // A bold asterisk at 1.4 times the default font size, with scaled top padding and a
            // fixed scaled width of 10.
            var label = new Label
            {
                Text = "*",
                ForeColor = StiColorUtils.Dark(StiUX.Foreground, 30),
                AutoSize = false,
                Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, System.Drawing.SystemFonts.DefaultFont.Size * 1.4f, System.Drawing.FontStyle.Bold),
                TextAlign = System.Drawing.ContentAlignment.TopLeft,
                Padding = new Padding(0, StiScaleUI.I8, 0, 0),
                Width = StiScaleUI.I(10)
            };

            return label;
        }
        #endregion

        #region Methods
        public static void CheckDropDownWidth(ComboBox comboBox, System.Collections.Generic.List<StiDialogInfoItem> list)
        {
            // With auto width off, the drop-down width is left as it is.
            if (!StiOptions.Engine.Interaction.ComboBoxDropDownAutoWidth)
                return;

            System.Drawing.Graphics graphics = StiReport.GlobalMeasureGraphics;
            float maxWidth = 0;
            System.Drawing.Font font = comboBox.Font;

            foreach (var item in list.Where(i => i != null && !string.IsNullOrEmpty(i.Value)))
            {
                System.Drawing.SizeF sizeF = graphics.MeasureString(item.Value, font);
                if (sizeF.Width > maxWidth)
                    maxWidth = sizeF.Width;
            }

            // Only non-empty values are measured, and if none are, the width stays. Otherwise 4
            // pixels are added, so a widest item of 120.6 gives 124.
            if (maxWidth > 0)
                comboBox.DropDownWidth = (int)maxWidth + 4;
        }

        /// <summary>
        /// Same sizing rules as the ComboBox overload, applied to StiComboBox.
        /// </summary>
        public static void CheckDropDownWidth(StiComboBox comboBox, System.Collections.Generic.List<StiDialogInfoItem> list)
        {
            if (!StiOptions.Engine.Interaction.ComboBoxDropDownAutoWidth)
                return;

            System.Drawing.Graphics graphics = StiReport.GlobalMeasureGraphics;
            float maxWidth = 0;
            System.Drawing.Font font = comboBox.Font;

            foreach (var item in list.Where(i => i != null && !string.IsNullOrEmpty(i.Value)))
            {
                System.Drawing.SizeF sizeF = graphics.MeasureString(item.Value, font);
                if (sizeF.Width > maxWidth)
                    maxWidth = sizeF.Width;
            }

            if (maxWidth > 0)
                comboBox.DropDownWidth = (int)maxWidth + 4;
        }

        /// <summary>
        /// Unlike the combo versions, this resizes the list box itself and returns its width.
        /// </summary>
        public static int CheckDropDownWidth(ListBox listBox, ListBox.ObjectCollection list)
        {
            if (!StiOptions.Engine.Interaction.ComboBoxDropDownAutoWidth)
                return listBox.Width;

            System.Drawing.Graphics graphics = StiReport.GlobalMeasureGraphics;
            float maxWidth = 0;
            System.Drawing.Font font = listBox.Font;

            foreach (var item in list)
            {
                if (item != null && !string.IsNullOrEmpty(item.ToString()))
                {
                    var sizeF = graphics.MeasureString(item.ToString(), font);
                    if (sizeF.Width > maxWidth)
                        maxWidth = sizeF.Width;
                }
            }

            // The width is the widest text plus 30, scaled. The floor below applies even when
            // nothing was measured. At 100% scaling, a widest item of 80 gives 110, which is then
            // raised to 150.
            if (maxWidth > 0)
                listBox.Width = StiScaleUI.I((double)(maxWidth + 30));

            if (listBox.Width < StiScaleUI.I(150))
                listBox.Width = StiScaleUI.I(150);

            return listBox.Width;
        }

        /// <summary>
        /// Left and Right map directly, and every other value falls back to centred text.
        /// </summary>
        public static eButtonTextAlignment GetButtonTextAlignment(StiHorAlignment horAlignment)
        {
            switch (horAlignment)
            {
                case StiHorAlignment.Left:
                    return eButtonTextAlignment.Left;

                case StiHorAlignment.Right:
                    return eButtonTextAlignment.Right;
            }

            return eButtonTextAlignment.Center;
        }

        /// <summary>
        /// Same mapping for WinForms controls: any value other than Left or Right becomes Center.
        /// </summary>
        public static HorizontalAlignment GetHorizontalAlignment(StiHorAlignment horAlignment)
        {
            switch (horAlignment)
            {
                case StiHorAlignment.Left:
                    return HorizontalAlignment.Left;

                case StiHorAlignment.Right:
                    return HorizontalAlignment.Right;
            }

            return HorizontalAlignment.Center;
        }
        #endregion
    }
}
