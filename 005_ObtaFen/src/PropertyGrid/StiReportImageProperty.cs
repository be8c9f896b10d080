/*
 * Gives a report's ReportImage a property-grid row: a read-only text box that only says whether an
 * image is assigned, next to a "..." button that opens an image editor dialog. The constructor
 * fixes the property name and calls Initialize, which caches the first selected object as the
 * report and builds the row. The dialog writes straight to that cached report, while SetNewValue
 * writes through reflection to every selected object, then refreshes the report and raises the
 * change event.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Design;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Drawing.Printing;
using ObtaFen.Components;

namespace ObtaFen.PropertyGrid
{
    #region StiReportImageProperty
    [DesignTimeVisible(false)]
    public sealed class StiReportImageProperty : StiProperty
    {
        #region Properties
        private StiReport report;
        #endregion

        #region Methods
        /// <summary>
        /// Each selected object that exposes PropertyName gets the value, and objects without it
        /// are skipped. oldValue ends up as the last matching object's previous value, or null if
        /// none matched.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            object oldValue = null;
            foreach (object obj in Objs)
            {
                var pInfo = obj.GetType().GetProperty(PropertyName);
                if (pInfo != null)
                {
                    oldValue = pInfo.GetValue(obj);
                    pInfo.SetValue(obj, value, null);
                }
            }
            // The refresh is called once, after every object has been written.
            UpdateReport(UpdatePage, UpdateOnlyComponents, UpdatePropertyGrid);

            InvokeValueChanged(oldValue, value);
        }

        private void Initialize()
        {
            // The as-cast gives null when the first selected object is not a StiReport.
            this.report = Objs[0] as StiReport;

            var button = new StiButton3
            {
                Width = 20d,
                Height = 20d,
                Content = "...",
            };

            button.Click += OnEditorClick;

            // The text is a localized label, not the image: "[...]" when ReportImage is null and
            // "(...)" otherwise.
            var textBox = new StiTextBox
            {
                AdditionalData = button,
                VerticalAlignment = VerticalAlignment.Center,
                IsReadOnly = true,
                Text = this.report.ReportImage == null ? "[" + StiLocalization.Get("Report", "NotAssigned") + "]" : $"({StiLocalization.Get("Components", "StiImage")})"
            };

            textBox.SetValue(Grid.ColumnProperty, 1);

            var grid = CreateGrid(null, 32);
            grid.Children.Add(textBox);
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            var wnd = new StiSimpleImageEditorWindow(Shell.designerControl, this.report.ReportImage)
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };

            // Only an accepted dialog changes the report. IsModified is set because this path does
            // not go through SetNewValue.
            if (wnd.ShowDialog() == true)
            {
                this.report.ReportImage = wnd.Image;
                this.report.IsModified = true;
            }
        }
        #endregion

        public StiReportImageProperty(IStiPropertyGrid propertyGrid, object[] objs, StiPropertyNameViewMode nameMode = StiPropertyNameViewMode.Name)
            : base(propertyGrid, objs, "ReportImage")
        {
            NameMode = nameMode;
            Initialize();
        }
    }
    #endregion    
}
