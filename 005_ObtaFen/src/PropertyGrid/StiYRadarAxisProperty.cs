/*
 * Builds a property panel for a radar chart's Y axis, taken from the first selected object. The
 * panel holds a style toggle, line settings, a visibility flag, and two expanders for labels and
 * ticks. It is built in the constructor and rebuilt from scratch when the AllowApplyStyle check
 * box invokes its callback, because the line colour row is shown only while AllowApplyStyle is
 * false. Each expander fills itself on its first expansion and then detaches its handler, so its
 * panel is created at most once per build.
 */
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiYRadarAxisProperty : ObtaFen.PropertyGrid.StiProperty
    {
        #region Fields
        /// <summary>
        /// The axis being edited, taken from the first selected object; the expander handlers read
        /// its Labels and Ticks from here.
        /// </summary>
        private Stimulsoft.Report.Chart.StiYRadarAxis defaultValue;
        #endregion

        #region Methods
        private void Initialize()
        {
            this.defaultValue = (Stimulsoft.Report.Chart.StiYRadarAxis)this.Objs[0];

            var panel = new System.Windows.Controls.StackPanel();

            // This check box alone gets a callback, because its value decides whether the line
            // colour row exists.
            this.AddCheckBox(ref panel, defaultValue, "AllowApplyStyle", ((Stimulsoft.Report.Chart.StiRadarAxis)defaultValue).AllowApplyStyle, this.AllowApplyStyleChanged);
            this.AddExpander(ref panel, "Labels", this.OnLabelsExpanded);
            // The colour row is added only when AllowApplyStyle is false, so toggling it needs the
            // full rebuild below.
            if (!((Stimulsoft.Report.Chart.StiRadarAxis)defaultValue).AllowApplyStyle)
            {
                this.AddColorButton(ref panel, defaultValue, "LineColor", defaultValue.LineColor.ToWpfColor(), null);
            }
            // The enum type is taken from the current value, so the combo box lists that enum's
            // members.
            this.AddComboBoxEnum(ref panel, defaultValue, "LineStyle", defaultValue.LineStyle.GetType(), defaultValue.LineStyle, null);
            this.AddTextBoxFloat(ref panel, defaultValue, "LineWidth", defaultValue.LineWidth, null);
            this.AddExpander(ref panel, "Ticks", this.OnTicksExpanded);
            this.AddCheckBox(ref panel, defaultValue, "Visible", ((Stimulsoft.Report.Chart.StiRadarAxis)defaultValue).Visible, null);

            this.Content = panel;
        }

        /// <summary>
        /// Replaces Content with a newly built panel. Its new expanders build their contents again
        /// when they are expanded.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            this.Initialize();
        }

        private void OnLabelsExpanded(object sender, System.Windows.RoutedEventArgs e)
        {
            var expander = (Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridV2Expander)sender;
            // Detach first, so expanding again after a collapse keeps this panel instead of
            // building another.
            expander.ExpandedChanged -= this.OnLabelsExpanded;

            var labels = this.defaultValue.Labels;

            var panel = new System.Windows.Controls.StackPanel();

            // These rows edit the Labels object itself rather than the axis; none of them takes a
            // callback.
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

        private void OnTicksExpanded(object sender, System.Windows.RoutedEventArgs e)
        {
            var expander = (Stimulsoft.Controls.Wpf.ControlsV3.PropertyGridV2Expander)sender;
            // Same build-once pattern as the labels expander.
            expander.ExpandedChanged -= this.OnTicksExpanded;

            var ticks = this.defaultValue.Ticks;

            var panel = new System.Windows.Controls.StackPanel();

            this.AddTextBoxFloat(ref panel, ticks, "Length", ticks.Length, null);
            this.AddTextBoxFloat(ref panel, ticks, "LengthUnderLabels", ticks.LengthUnderLabels, null);
            // MinorCount and Step use integer boxes, while the length fields use float boxes.
            this.AddTextBoxInt(ref panel, ticks, "MinorCount", ticks.MinorCount, null);
            this.AddTextBoxFloat(ref panel, ticks, "MinorLength", ticks.MinorLength, null);
            this.AddCheckBox(ref panel, ticks, "MinorVisible", ticks.MinorVisible, null);
            this.AddTextBoxInt(ref panel, ticks, "Step", ticks.Step, null);
            this.AddCheckBox(ref panel, ticks, "Visible", ticks.Visible, null);

            expander.Content = panel;
        }
        #endregion

        /// <summary>
        /// The base property name is empty because each row names its own property. Unlike the
        /// Loaded-driven editors, the panel is built immediately.
        /// </summary>
        public StiYRadarAxisProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "")
        {
            this.Initialize();
        }
    }
}
