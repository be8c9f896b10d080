/*
 * Shows a report's style collection in the property grid as the fixed caption "(Styles)" with a
 * "..." button. The button opens the modal style designer on the report's Styles. Only when the
 * dialog returns true and reports changes are the styles applied, the designer control refreshed
 * and the collection written back to Value.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.WpfDesign.Styles;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
namespace Stimulsoft.Report.WpfDesign
{
    public class StiStylesCollectionProperty : StiProperty
    {
        #region Properties
        /// <summary>
        /// Binds two-way by default and triggers new measure and render passes when changed.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StiStylesCollectionProperty),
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
        private void buttonClick(object sender, RoutedEventArgs e)
        {
            // Direct casts: values[0] must be a StiReport whose designer control is a
            // StiWpfDesignerControl, or an InvalidCastException is thrown.
            var report = (StiReport)values[0];

            var control = (StiWpfDesignerControl)report.Designer.DesignerControl;
            var designer = new StiStyleDesigner(control, report, report.Styles);
            designer.Owner = StiWindowHelper.FindWindow(Button);
            if (designer.ShowDialog() == true && designer.Changed)
            {
                // Styles are applied to the report before the designer control is refreshed, and
                // Value is assigned last.
                report.ApplyStyles();
                control.Refresh();
                Value = report.Styles;
            }
        }
        #endregion

        public StiStylesCollectionProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            this.Button = new StiButton3();
            this.Button.Click += new RoutedEventHandler(this.buttonClick);

            this.Button.Width = 20;
            this.Button.Height = 20;
            this.Button.Content = "...";
            this.Button.IsTabStop = false;
            this.Button.Focusable = false;

            // Set once here; nothing in this class updates it when Value changes.
            this.Text = "(" + StiLocalization.Get("PropertyMain", "Styles") + ")";
        }
    }
}
