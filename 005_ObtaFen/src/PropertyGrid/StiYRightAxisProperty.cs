/*
 * Builds a property panel for a chart's right Y axis, taken from the first selected object. The
 * panel holds top-level axis settings and five expanders: interaction, labels, range, ticks and
 * title. It is created in the constructor and rebuilt when the AllowApplyStyle check box invokes
 * its callback, since the line colour row exists only while AllowApplyStyle is false. Each
 * expander handler builds its sub-panel on the first expansion and then unsubscribes, so each
 * section is built at most once per panel build. All reads go through the base axis type.
 */
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiYRightAxisProperty : ObtaFen.PropertyGrid.StiProperty
    {
        #region Fields
        /// <summary>
        /// The axis being edited; every expander handler reads its sub-object from this field.
        /// </summary>
        private Stimulsoft.Report.Chart.StiYRightAxis defaultValue;
        #endregion

        #region Methods
        private void Initialize()
        {
            this.defaultValue = (Stimulsoft.Report.Chart.StiYRightAxis)this.Objs[0];

            // Every top-level value below is read through this base-type view of the same object.
            var axis = (Stimulsoft.Report.Chart.StiAxis)defaultValue;

            var panel = new System.Windows.Controls.StackPanel();

            // Only this row gets a callback, because its value decides whether the line colour row
            // is present.
            this.AddCheckBox(ref panel, defaultValue, "AllowApplyStyle", axis.AllowApplyStyle, this.AllowApplyStyleChanged);
            // Uses a fixed enum type, while LineStyle below takes its enum type from the current
            // value.
            this.AddComboBoxEnum(ref panel, defaultValue, "ArrowStyle", typeof(Stimulsoft.Report.Chart.StiArrowStyle), axis.ArrowStyle, null);
            this.AddExpander(ref panel, "Interaction", this.OnInteractionExpanded);
            this.AddExpander(ref panel, "Labels", this.OnLabelsExpanded);
            // The colour row is skipped while AllowApplyStyle is true, so toggling the flag needs
            // the rebuild in AllowApplyStyleChanged.
            if (!axis.AllowApplyStyle)
            {
                this.AddColorButton(ref panel, defaultValue, "LineColor", axis.LineColor.ToWpfColor(), null);
            }
            this.AddComboBoxEnum(ref panel, defaultValue, "LineStyle", axis.LineStyle.GetType(), axis.LineStyle, null);
            this.AddTextBoxFloat(ref panel, defaultValue, "LineWidth", axis.LineWidth, null);
            this.AddCheckBox(ref panel, defaultValue, "LogarithmicScale", axis.LogarithmicScale, null);
            // Range settings are deferred into an expander like the other sub-objects, so nothing
            // is read from Range until the user opens it.
            this.AddExpander(ref panel, "Range", this.OnRangeExpanded);
            this.AddCheckBox(ref panel, defaultValue, "StartFromZero", axis.StartFromZero, null);
            this.AddExpander(ref panel, "Ticks", this.OnTicksExpanded);
            this.AddExpander(ref panel, "Title", this.OnTitleExpanded);
            this.AddCheckBox(ref panel, defaultValue, "Visible", axis.Visible, null);

            this.Content = panel;
        }

        /// <summary>
        /// Rebuilds the whole panel, so any expanded sections are replaced by fresh expanders that
        /// fill themselves again when expanded.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            this.Initialize();
        }

        private void OnInteractionExpanded(object sender, System.Windows.RoutedEventArgs e)
        {
            var expander = (Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridV2Expander)sender;
            // Detach before building, so collapsing and expanding again keeps this panel rather
            // than creating a second one.
            expander.ExpandedChanged -= this.OnInteractionExpanded;

            var interaction = ((Stimulsoft.Report.Chart.StiAxis)this.defaultValue).Interaction;

            var panel = new System.Windows.Controls.StackPanel();

            // These check boxes edit the Interaction object directly.
            this.AddCheckBox(ref panel, interaction, "RangeScrollEnabled", interaction.RangeScrollEnabled, null);
            this.AddCheckBox(ref panel, interaction, "ShowScrollBar", interaction.ShowScrollBar, null);

            expander.Content = panel;
        }

        private void OnLabelsExpanded(object sender, System.Windows.RoutedEventArgs e)
        {
            var expander = (Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridV2Expander)sender;
            // Same build-once pattern as the interaction expander.
            expander.ExpandedChanged -= this.OnLabelsExpanded;

            var labels = ((Stimulsoft.Report.Chart.StiAxis)this.defaultValue).Labels;

            var panel = new System.Windows.Controls.StackPanel();

            // The labels section lists the same rows as the radar axis editor.
            this.AddCheckBox(ref panel, labels, "AllowApplyStyle", labels.AllowApplyStyle, null);
            this.AddTextBoxFloat(ref panel, labels, "Angle", labels.Angle, null);
            this.AddCheckBox(ref panel, labels, "Antialiasing", labels.Antialiasing, null);
            this.AddColorButton(ref panel, labels, "Color", labels.Color.ToWpfColor(), null);
            this.AddFontControl(ref panel, labels, "Font", labels.Font, null);
            this.AddTextBoxString(ref panel, labels, "Format", labels.Format, null);
            this.AddComboBoxEnum(ref panel, labels, "Placement", typeof(Stimulsoft.Report.Chart.StiLabelsPlacement), labels.Placement, null);
            this.AddTextBoxFloat(ref panel, labels, "Step", labels.Step, null);
            this.AddTextBoxString(ref panel, labels, "TextAfter", labels.TextAfter, null);
            this.AddComboBoxEnum(ref panel, labels, "TextAlignment", typeof(Stimulsoft.Report.Chart.StiMarkerAlignment), labels.TextAlignment, null);
            this.AddTextBoxString(ref panel, labels, "TextBefore", labels.TextBefore, null);
            this.AddTextBoxFloat(ref panel, labels, "Width", labels.Width, null);
            this.AddCheckBox(ref panel, labels, "WordWrap", labels.WordWrap, null);

            expander.Content = panel;
        }

        private void OnRangeExpanded(object sender, System.Windows.RoutedEventArgs e)
        {
            var expander = (Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridV2Expander)sender;
            // Same build-once pattern as the interaction expander.
            expander.ExpandedChanged -= this.OnRangeExpanded;

            var range = ((Stimulsoft.Report.Chart.StiAxis)this.defaultValue).Range;

            var panel = new System.Windows.Controls.StackPanel();

            // Auto comes first and takes no callback, so Minimum and Maximum stay editable
            // whatever its value.
            this.AddCheckBox(ref panel, range, "Auto", range.Auto, null);
            // Range bounds use double boxes, unlike the float fields used elsewhere.
            this.AddTextBoxDouble(ref panel, range, "Minimum", range.Minimum, null);
            this.AddTextBoxDouble(ref panel, range, "Maximum", range.Maximum, null);

            expander.Content = panel;
        }

        private void OnTicksExpanded(object sender, System.Windows.RoutedEventArgs e)
        {
            var expander = (Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridV2Expander)sender;
            // Same build-once pattern as the interaction expander.
            expander.ExpandedChanged -= this.OnTicksExpanded;

            var ticks = ((Stimulsoft.Report.Chart.StiAxis)this.defaultValue).Ticks;

            var panel = new System.Windows.Controls.StackPanel();

            this.AddTextBoxFloat(ref panel, ticks, "Length", ticks.Length, null);
            this.AddTextBoxFloat(ref panel, ticks, "LengthUnderLabels", ticks.LengthUnderLabels, null);
            // MinorCount and Step use integer boxes; the lengths use float boxes.
            this.AddTextBoxInt(ref panel, ticks, "MinorCount", ticks.MinorCount, null);
            this.AddTextBoxFloat(ref panel, ticks, "MinorLength", ticks.MinorLength, null);
            this.AddCheckBox(ref panel, ticks, "MinorVisible", ticks.MinorVisible, null);
            this.AddTextBoxInt(ref panel, ticks, "Step", ticks.Step, null);
            this.AddCheckBox(ref panel, ticks, "Visible", ticks.Visible, null);

            expander.Content = panel;
        }

        private void OnTitleExpanded(object sender, System.Windows.RoutedEventArgs e)
        {
            var expander = (Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridV2Expander)sender;
            // Same build-once pattern as the interaction expander.
            expander.ExpandedChanged -= this.OnTitleExpanded;

            var title = ((Stimulsoft.Report.Chart.StiAxis)this.defaultValue).Title;

            var panel = new System.Windows.Controls.StackPanel();

            // The alignment choices come from System.Drawing.StringAlignment rather than a chart
            // enum.
            this.AddComboBoxEnum(ref panel, title, "Alignment", typeof(System.Drawing.StringAlignment), title.Alignment, null);
            this.AddCheckBox(ref panel, title, "AllowApplyStyle", title.AllowApplyStyle, null);
            this.AddCheckBox(ref panel, title, "Antialiasing", title.Antialiasing, null);
            // The colour is converted to a WPF colour for the button; edits are written back to
            // the Title object.
            this.AddColorButton(ref panel, title, "Color", title.Color.ToWpfColor(), null);
            this.AddComboBoxEnum(ref panel, title, "Direction", typeof(Stimulsoft.Report.Chart.StiDirection), title.Direction, null);
            this.AddFontControl(ref panel, title, "Font", title.Font, null);
            this.AddTextBoxString(ref panel, title, "Text", title.Text, null);

            expander.Content = panel;
        }
        #endregion

        /// <summary>
        /// The base property name is empty because each row names its own property, and the panel
        /// is built immediately rather than on Loaded.
        /// </summary>
        public StiYRightAxisProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "")
        {
            this.Initialize();
        }
    }

}
