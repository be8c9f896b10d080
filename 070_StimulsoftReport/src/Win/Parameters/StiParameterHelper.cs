/*
 * Static helpers used while building parameter controls. They let a global event adjust a
 * control's width, evaluate a variable's expression against a report, and create captions and the
 * required-field asterisk. They also size drop-downs and list boxes to their longest item and map
 * report horizontal alignment onto WinForms and DotNetBar enums. ParseVariableExpression relies on
 * CreateExpressionParserText for its report and page context. The width helpers do nothing unless
 * StiOptions.Engine.Interaction.ComboBoxDropDownAutoWidth is on.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Parameters
{
    internal sealed class StiParameterHelper
    {
        #region Methods

        public static int NewRequestProcessing(StiVariable variable, int currentWidth)
        {
            var args = new StiNewRequestFromUserDialogCreatingEventArgs(variable, currentWidth);
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);

            // The returned width is whatever the event arguments hold after the global
            // NewRequestFromUserDialogCreating handlers have run.
            return args.Width;
        }

        public static string ParseVariableExpression(StiVariable variable, StiReport report, string defaultValue)
        {
            try
            {
                var expressionParserText = CreateExpressionParserText(report);
                // The braces make the parser treat the stored value as an expression, so
                // Today.Year becomes {Today.Year}.
                var editValue = "{" + variable.Value + "}";
                var value = StiScriptHelper.ParseTextValue(editValue, expressionParserText);
                // A null result replaces the default with null rather than keeping the default.
                defaultValue = value?.ToString();
            }
            catch
            {
                // On any parse or evaluation failure, the report's current value of the variable
                // is used if it is not null; otherwise the passed default comes back unchanged.
                if (report[variable.Name] != null)
                    defaultValue = report[variable.Name].ToString();
            }

            return defaultValue;
        }

        public static StiText CreateExpressionParserText(StiReport report)
        {
            // A throwaway text component gives the parser its report and, when the report has
            // pages, the first page; a null report leaves both null.
            var text = new StiText
            {
                Name = "**VariableRequestFromUser**",
                Page = report?.Pages?.Count > 0 ? report.Pages[0] : null,
                Report = report
            };

            return text;
        }

        public static Label CreateLabel(string text)
        {
            return CreateLabel(text, false);
        }

        public static Label CreateLabel(string text, bool isRequired)
        {
            var label = new Label
            {
                ForeColor = StiUX.Foreground,
                AutoSize = false,
                Text = text
            };

            // AutoSize is off, so the width is set to the measured text width to make the label
            // fit its caption; the height stays at the default.
            var width = TextRenderer.MeasureText(text, label.Font).Width;
            label.Width = width;

            return label;
        }

        public static Label CreateRequiredIndicator()
        {
            // The asterisk is bold, 1.4 times the system font size, darkened from the foreground
            // and pushed down by the scaled top padding.
            var label = new Label
            {
                Text = "*",
                ForeColor = StiColorUtils.Dark(StiUX.Foreground, 30),
                AutoSize = false,
                Font = new Font(SystemFonts.DefaultFont.FontFamily, SystemFonts.DefaultFont.Size * 1.4f, FontStyle.Bold),
                TextAlign = ContentAlignment.TopLeft,
                Padding = new Padding(0, StiScaleUI.I8, 0, 0),
                Width = StiScaleUI.I(10)
            };

            return label;
        }

        public static void CheckDropDownWidth(ComboBox comboBox, List<StiDialogInfoItem> list)
        {
            if (!StiOptions.Engine.Interaction.ComboBoxDropDownAutoWidth) return;

            var g = StiReport.GlobalMeasureGraphics;
            var maxWidth = 0f;
            var font = comboBox.Font;
            // Only non-null items with a non-empty Value are measured, using the report's shared
            // measuring graphics.
            foreach (var item in list.Where(i => i != null && !string.IsNullOrEmpty(i.Value)))
            {
                var textSize = g.MeasureString(item.Value, font);
                if (textSize.Width > maxWidth)
                    maxWidth = textSize.Width;
            }

            // When nothing was measured, the drop-down width is left alone. Otherwise it becomes
            // the widest text, truncated, plus 4; for example, 96.6 becomes 100.
            if (maxWidth > 0)
                comboBox.DropDownWidth = (int)maxWidth + 4;
        }

        public static void CheckDropDownWidth(StiComboBox comboBox, List<StiDialogInfoItem> list)
        {
            // The same rule as the ComboBox overload, applied to the themed StiComboBox.
            if (!StiOptions.Engine.Interaction.ComboBoxDropDownAutoWidth) return;

            var g = StiReport.GlobalMeasureGraphics;
            var maxWidth = 0f;
            var font = comboBox.Font;
            foreach (var item in list.Where(i => i != null && !string.IsNullOrEmpty(i.Value)))
            {
                var textSize = g.MeasureString(item.Value, font);
                if (textSize.Width > maxWidth)
                    maxWidth = textSize.Width;
            }

            if (maxWidth > 0)
                comboBox.DropDownWidth = (int)maxWidth + 4;
        }

        public static int CheckDropDownWidth(ListBox listBox, ListBox.ObjectCollection list)
        {
            // With auto width off, the list box keeps its current width and returns it.
            if (!StiOptions.Engine.Interaction.ComboBoxDropDownAutoWidth) return listBox.Width;

            var g = StiReport.GlobalMeasureGraphics;
            var maxWidth = 0f;
            var font = listBox.Font;
            foreach(var item in list)
            {
                if (item != null && !string.IsNullOrEmpty(item.ToString()))
                {
                    var textSize = g.MeasureString(item.ToString(), font);
                    if (textSize.Width > maxWidth)
                        maxWidth = textSize.Width;
                }
            }

            // The width becomes the widest item plus 30, scaled, and is then raised to at least
            // the scaled 150. At a scale of 1, a widest item of 80 gives 110, which is lifted to
            // 150.
            if (maxWidth > 0)
                listBox.Width = StiScaleUI.I((double)(maxWidth + 30));

            if (listBox.Width < StiScaleUI.I(150))
                listBox.Width = StiScaleUI.I(150);

            return listBox.Width;
        }

        /// <summary>
        /// Left and Right map directly; every other value, Center included, maps to centered text.
        /// </summary>
        public static eButtonTextAlignment GetButtonTextAlignment(StiHorAlignment horAlignment)
        {
            switch (horAlignment)
            {
                case StiHorAlignment.Left:
                    return eButtonTextAlignment.Left;

                case StiHorAlignment.Right:
                    return eButtonTextAlignment.Right;

                default:
                    return eButtonTextAlignment.Center;
            }
        }

        /// <summary>
        /// The same mapping, onto the WinForms HorizontalAlignment enum.
        /// </summary>
        public static HorizontalAlignment GetHorizontalAlignment(StiHorAlignment horAlignment)
        {
            switch (horAlignment)
            {
                case StiHorAlignment.Left:
                    return HorizontalAlignment.Left;

                case StiHorAlignment.Right:
                    return HorizontalAlignment.Right;

                default:
                    return HorizontalAlignment.Center;
            }
        }
        #endregion
    }
}
