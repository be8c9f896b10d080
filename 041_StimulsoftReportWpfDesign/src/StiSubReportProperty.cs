/*
 * Edits a subreport through a property-grid button. A click saves an undo point and then opens the
 * page-selection dialog modally for the StiSubReport. Text always shows the same localized
 * caption, which is set at construction, on every value change and after the dialog closes.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiSubReportProperty : StiProperty
    {
        #region Properties
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StiSubReportProperty),
            new FrameworkPropertyMetadata("", 
            FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public StiButton3 Button { get; set; }

        #endregion

        #region Methods.Event
        /// <summary>
        /// The caption does not depend on Value.
        /// </summary>
        private void UpdateText()
        {
            Text = StiLocalization.Get("MainMenu", "menuContextDesign");
        }
        #endregion

        protected override void OnValueChanged()
        {
            UpdateText();
        }

        public StiSubReportProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // report is null when the first object is not a StiSubReport; the undo save below is
            // then skipped.
            var report = values[0] as StiSubReport;

            this.Button = new StiButton3();
            this.Button.Click += new RoutedEventHandler((a, b) =>
            {
                var designer = new StiSubReportPageSelectWindow(report);

                // The undo point is saved before the dialog opens, labelled with the StiClone
                // caption.
                if (report != null && report.Report != null && report.Report.Designer != null)
                    report.Report.Designer.UndoRedoSave(StiLocalization.Get("Components", "StiClone"), true);                

                designer.Owner = StiWindowHelper.FindWindow(Button);
                // The dialog result is ignored, and the caption is reset either way.
                designer.ShowDialog();
                UpdateText();
            });

            this.Button.Width = 20;
            this.Button.Height = 20;
            this.Button.IsTabStop = false;
            this.Button.Content = "...";

            UpdateText();
        }
    }
}
