/*
 * Static entry points that open modal text-editing windows for a report and return whether the
 * dialog was confirmed. When the report has a designer, the window's owner is set to the window
 * that holds the designer control.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;
using System.Windows;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed class StiWpfTextEditor
    {
        #region Methods
        /// <summary>
        /// The result is true only when ShowDialog returns true, and a null result counts as false.
        /// The text argument is overwritten with the window's TextValue in every case. TextValue
        /// keeps the starting text unless OK was pressed, so a cancelled edit hands back the
        /// original value.
        /// </summary>
        public static bool EditText(StiReport report, ref string text, StiCodeEditorMode mode, string editorTextTitle = null, bool allowPackExpression = true, string hint = null)
        {
            var form = new StiWpfTextEditorWindow(report, text, mode, allowPackExpression, hint);
            if (report != null && report.Designer != null)
                form.Owner = StiWindowHelper.FindWindow(report.Designer.DesignerControl as StiWpfDesignerControl);

            if (!string.IsNullOrEmpty(editorTextTitle))
                form.Title = editorTextTitle;

            var res = form.ShowDialog().GetValueOrDefault();
            text = form.TextValue;

            return res;
        }

        /// <summary>
        /// The report must not be null here. The window edits the component itself, so only the
        /// dialog result is returned.
        /// </summary>
        public static bool EditSystemText(StiReport report, Stimulsoft.Report.Components.StiText textComp, StiCodeEditorMode mode)
        {
            var form = new StiWpfSystemTextEditorWindow(report, textComp, mode);
            if (report.Designer != null)
                form.Owner = StiWindowHelper.FindWindow(report.Designer.DesignerControl as StiWpfDesignerControl);

            return form.ShowDialog().GetValueOrDefault();
        }
        #endregion
    }
}
