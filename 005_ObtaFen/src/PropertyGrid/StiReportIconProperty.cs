/*
 * Shows whether the report has an icon and lets the user replace it through an icon editor dialog.
 * The read-only text box reads "[NotAssigned]" or "(StiImage)" from localized strings, and the
 * "..." button opens the editor with the current icon. On OK, the editor click assigns ReportIcon
 * to the report directly instead of going through SetNewValue, then marks the report modified and
 * refreshes the label.
 */
#region Usings
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
#endregion

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiReportIconProperty : StiProperty
    {
        #region Methods.Protect
        /// <summary>
        /// Writes the value to each selected object that has the property and skips the rest.
        /// oldValue ends up as the previous value of the last object written, or null if none was
        /// written.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldValue = null;

            foreach (object obj in Objs)
            {
                var property = obj.GetType().GetProperty(PropertyName);
                if (property != null)
                {
                    oldValue = property.GetValue(obj);
                    property.SetValue(obj, value, null);
                }
            }

            // After the writes, the report and the grid are refreshed, and listeners get the old
            // and new values.
            UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid, false, false);
            InvokeValueChanged(oldValue, value);
        }
        #endregion

        #region Methods.Private
        private void Initialize()
        {
            this.report = Objs[0] as StiReport;

            var button = new StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "...",
            };
            button.Click += OnEditorClick;

            this.textBox = new StiTextBox
            {
                AdditionalData = button,
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                IsReadOnly = true,
                Text = this.report.ReportIcon == null ? "["  + StiLocalization.Get("Report", "NotAssigned") + "]" : "(" + StiLocalization.Get("Components", "StiImage") + ")"
            };
            this.textBox.SetValue(Grid.ColumnProperty, 1);

            var panel = CreateGrid(null, 32);
            panel.Children.Add(this.textBox);
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            var designerControl = Shell.designerControl;
            var window = new StiIconEditorWindow(designerControl, this.report.ReportIcon)
            {
                Owner = designerControl.Parameters.GetRootWindow()
            };
            // ShowDialog returns a nullable bool, so both null and false count as a cancel and
            // leave the icon unchanged.
            if (window.ShowDialog() == true)
            {
                this.report.ReportIcon = window.Image;

                // The report is flagged as changed here because this path skips SetNewValue and
                // its notifications.
                this.report.IsModified = true;
                this.textBox.Text = this.report.ReportIcon == null ? "[" + StiLocalization.Get("Report", "NotAssigned") + "]" : "(" + StiLocalization.Get("Components", "StiImage") + ")";
            }
        }
        #endregion

        #region Constructor
        public StiReportIconProperty(IStiPropertyGrid propertyGrid, object[] objs, StiPropertyNameViewMode nameMode = StiPropertyNameViewMode.Name)
            : base(propertyGrid, objs, "ReportIcon")
        {
            // NameMode defaults to Name when the caller doesn't pass it.
            NameMode = nameMode;
            Initialize();
        }
        #endregion

        #region Fields
        private StiReport report;
        private StiTextBox textBox;
        #endregion
    }
}
