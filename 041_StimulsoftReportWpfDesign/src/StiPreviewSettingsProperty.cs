/*
 * Edits a report's preview settings through a dialog opened from a "..." button beside a fixed,
 * localized caption. The first selected object is taken as the StiReport. A click copies
 * PreviewSettings, PreviewMode and HtmlPreviewMode into a separate StiReport, records an undo step
 * if the report has a designer, and opens the settings editor on that separate report. Only a
 * dialog result of true assigns the three values back to the selected report.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Generic;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.WpfDesign.Viewer;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report;
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiPreviewSettingsProperty : StiProperty
    {
        #region Properties
        public string Text
        {
            get
            {
                return (string)GetValue(StiPreviewSettingsProperty.TextProperty);
            }
            set
            {
                SetValue(StiPreviewSettingsProperty.TextProperty, value);
            }
        }
        public StiButton3 Button { get; set; }
        #endregion

        #region DependencyProperties
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(StiPreviewSettingsProperty), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        #endregion

        public StiPreviewSettingsProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // The selected report is captured here and used by the click handler each time the
            // button is clicked.
            var report = values[0] as StiReport;

            this.Button = new StiButton3();
            this.Button.Click += (a, b) =>
            {
                // The editor works on this separate StiReport rather than on the selected one.
                // Only the three listed members are carried over into it.
                var previewReport = new StiReport
                {
                    PreviewSettings = report.PreviewSettings,
                    PreviewMode = report.PreviewMode,
                    HtmlPreviewMode = report.HtmlPreviewMode
                };

                if (report.Designer != null)
                {
                    // The undo step is saved before the dialog opens, even if the dialog is later
                    // cancelled.
                    report.Designer.UndoRedoSave(StiLocalization.Get("FormViewer", "titlePageSettings"));
                }

                var window = new StiPreviewSettingsEditorWindow(previewReport)
                {
                    Owner = StiWindowHelper.FindWindow(this.Button)
                };

                // ShowDialog returns a nullable bool, so a result of false or null leaves the
                // selected report's three members as they were.
                if (window.ShowDialog() == true)
                {
                    report.PreviewSettings = previewReport.PreviewSettings;
                    report.PreviewMode = previewReport.PreviewMode;
                    report.HtmlPreviewMode = previewReport.HtmlPreviewMode;
                }
            };
            this.Button.Width = 20;
            this.Button.Height = 20;
            this.Button.Content = "...";
            this.Button.IsTabStop = false;
            this.Button.Focusable = false;

            // The caption is set once, in parentheses, and does not reflect the current settings.
            this.Text = string.Format("({0})", StiLocalization.Get("PropertyMain", "PreviewSettings"));
        }
    }
}
