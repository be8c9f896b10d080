/*
 * Backs a property-grid row for a chart's series, showing a localized "(Series)" label and a "..."
 * button that opens a series editor dialog. The constructor builds the button and sets the label.
 * A click saves an undo point, shows the modal editor, then refreshes the label. Value changes
 * refresh it too, so the text stays the same whatever the series hold.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiSeriesProperty : StiProperty
    {
        /// <summary>
        /// Binds two-way by default, and a change forces the bound control to re-measure and
        /// redraw.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
                System.Windows.DependencyProperty.Register("Text", typeof(string), typeof(StiSeriesProperty),
                        new System.Windows.FrameworkPropertyMetadata(
                                "",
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

        private PropertyGridButton button;
        public PropertyGridButton Button
        {
            get
            {
                return button;
            }
            set
            {
                button = value;
            }
        }

        protected override void OnValueChanged()
        {
            UpdateText();
        }

        private void UpdateText()
        {
            this.Text = "(" + StiLocalization.Get("PropertyMain", "Series") + ")";
        }

        public StiSeriesProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            // Only the first selected object is used. If it is not a chart, the editor receives
            // null.
            var comp = values[0] as StiComponent;
            this.button = new PropertyGridButton();
            // The undo point is saved before ShowDialog, so the state before editing can be
            // restored. UpdateText runs only after the dialog closes.
            this.button.Click += (param0, param1) => { var collText = new StiSeriesEditorWindow(comp as StiChart) { Owner = StiWindowHelper.FindWindow(this.button) }; comp.Report.Designer.UndoRedoSave(StiLocalization.Get("Chart", "Series"), true); (collText).ShowDialog(); this.UpdateText(); };
            this.button.Margin = new Thickness(1);
            this.button.Width = 18;
            this.button.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            this.button.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            // Kept out of the tab order. The fixed 18-pixel width and right alignment place it at
            // the row's right edge.
            this.button.IsTabStop = false;
            this.button.Content = "...";
            this.UpdateText();
        }
    }
}
