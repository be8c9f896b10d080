/*
 * Builds the WPF property-grid editor for a StiYAxis. Initialize casts the first given object,
 * fills a StackPanel with rows through the inherited Add* helpers and sets it as Content. It runs
 * from the constructor and again when the AllowApplyStyle check box invokes its callback, so the
 * LineColor row can appear or vanish. Labels, Interaction, Range, Ticks and Title are expanders
 * whose handlers detach themselves and build their rows on first expansion.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using ColorConverter = System.Windows.Media.ColorConverter;
using Color = System.Drawing.Color;
using Size = System.Drawing.Size;

using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// Matches the X axis editor, except that it offers ShowYAxis instead of ShowXAxis and has
    /// neither DateTimeStep nor ShowEdgeValues.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiYAxisProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// The axis being edited. Initialize sets it before creating the expanders whose handlers
        /// read its sub-objects.
        /// </summary>
        private StiYAxis defaultValue;
        #endregion

        #region Methods

        private void Initialize()
        {
            // Only Objs[0] supplies the values shown. The cast throws if it is not a StiYAxis, and
            // an empty array throws IndexOutOfRangeException.
            defaultValue = (StiYAxis)Objs[0];

            StackPanel stackPanel = new StackPanel();
            // The callback lets a change here rerun Initialize and rebuild the whole panel.
            AddCheckBox(ref stackPanel, defaultValue, "AllowApplyStyle", defaultValue.AllowApplyStyle, AllowApplyStyleChanged);
            AddComboBoxEnum(ref stackPanel, defaultValue, "ArrowStyle", typeof(StiArrowStyle), defaultValue.ArrowStyle);
            AddExpander(ref stackPanel, "Interaction", OnInteractionExpanded);
            AddExpander(ref stackPanel, "Labels", OnLabelsExpanded);
            // With AllowApplyStyle true the LineColor row is left out entirely; the test is
            // repeated on every rebuild.
            if (!defaultValue.AllowApplyStyle)
            {
                AddColorButton(ref stackPanel, defaultValue, "LineColor", defaultValue.LineColor.ToWpfColor());
            }
            // The combo box enum type is taken from the runtime type of the current LineStyle
            // value rather than named with typeof.
            AddComboBoxEnum(ref stackPanel, defaultValue, "LineStyle", defaultValue.LineStyle.GetType(), defaultValue.LineStyle);
            AddTextBoxFloat(ref stackPanel, defaultValue, "LineWidth", defaultValue.LineWidth);
            AddCheckBox(ref stackPanel, defaultValue, "LogarithmicScale", defaultValue.LogarithmicScale);
            AddExpander(ref stackPanel, "Range", OnRangeExpanded);
            AddComboBoxEnum(ref stackPanel, defaultValue, "ShowYAxis", typeof(StiShowYAxis), defaultValue.ShowYAxis);
            AddCheckBox(ref stackPanel, defaultValue, "StartFromZero", defaultValue.StartFromZero);
            AddExpander(ref stackPanel, "Ticks", OnTicksExpanded);
            AddExpander(ref stackPanel, "Title", OnTitleExpanded);
            AddCheckBox(ref stackPanel, defaultValue, "Visible", defaultValue.Visible);

            this.Content = stackPanel;
        }

        /// <summary>
        /// Rebuilding discards the old panel, so each expander is empty again until its next
        /// expansion.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            Initialize();
        }

        private void OnInteractionExpanded(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // Detaching makes this a one-time build per expander; later events leave the rows in
            // place.
            expander.ExpandedChanged -= OnInteractionExpanded;

            var valueItem = defaultValue.Interaction;
            var stackPanel = new StackPanel();

            AddCheckBox(ref stackPanel, valueItem, "RangeScrollEnabled", valueItem.RangeScrollEnabled);
            AddCheckBox(ref stackPanel, valueItem, "ShowScrollBar", valueItem.ShowScrollBar);

            expander.Content = stackPanel;
        }

        /// <summary>
        /// The Labels AllowApplyStyle check box has no callback, so the label Color row always
        /// stays visible.
        /// </summary>
        private void OnLabelsExpanded(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            expander.ExpandedChanged -= OnLabelsExpanded;

            var valueItem = defaultValue.Labels;
            var stackPanel = new StackPanel();

            AddCheckBox(ref stackPanel, valueItem, "AllowApplyStyle", valueItem.AllowApplyStyle);
            AddTextBoxFloat(ref stackPanel, valueItem, "Angle", valueItem.Angle);
            AddCheckBox(ref stackPanel, valueItem, "Antialiasing", valueItem.Antialiasing);
            AddColorButton(ref stackPanel, valueItem, "Color", valueItem.Color.ToWpfColor());
            AddFontControl(ref stackPanel, valueItem, "Font", valueItem.Font);
            AddTextBoxString(ref stackPanel, valueItem, "Format", valueItem.Format);
            AddComboBoxEnum(ref stackPanel, valueItem, "Placement", typeof(StiLabelsPlacement), valueItem.Placement);
            AddTextBoxFloat(ref stackPanel, valueItem, "Step", valueItem.Step);
            AddTextBoxString(ref stackPanel, valueItem, "TextAfter", valueItem.TextAfter);
            AddComboBoxEnum(ref stackPanel, valueItem, "TextAlignment", typeof(StiMarkerAlignment), valueItem.TextAlignment);
            AddTextBoxString(ref stackPanel, valueItem, "TextBefore", valueItem.TextBefore);
            AddTextBoxFloat(ref stackPanel, valueItem, "Width", valueItem.Width);
            AddCheckBox(ref stackPanel, valueItem, "WordWrap", valueItem.WordWrap);

            expander.Content = stackPanel;
        }

        /// <summary>
        /// Minimum and Maximum use double text boxes; Auto is a plain check box.
        /// </summary>
        private void OnRangeExpanded(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            expander.ExpandedChanged -= OnRangeExpanded;

            var valueItem = defaultValue.Range;
            var stackPanel = new StackPanel();

            AddCheckBox(ref stackPanel, valueItem, "Auto", valueItem.Auto);
            AddTextBoxDouble(ref stackPanel, valueItem, "Minimum", valueItem.Minimum);
            AddTextBoxDouble(ref stackPanel, valueItem, "Maximum", valueItem.Maximum);

            expander.Content = stackPanel;
        }

        /// <summary>
        /// Ticks.Step and MinorCount get integer boxes, the three lengths get float boxes.
        /// </summary>
        private void OnTicksExpanded(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            expander.ExpandedChanged -= OnTicksExpanded;

            var valueItem = defaultValue.Ticks;
            var stackPanel = new StackPanel();

            AddTextBoxFloat(ref stackPanel, valueItem, "Length", valueItem.Length);
            AddTextBoxFloat(ref stackPanel, valueItem, "LengthUnderLabels", valueItem.LengthUnderLabels);
            AddTextBoxInt(ref stackPanel, valueItem, "MinorCount", valueItem.MinorCount);
            AddTextBoxFloat(ref stackPanel, valueItem, "MinorLength", valueItem.MinorLength);
            AddCheckBox(ref stackPanel, valueItem, "MinorVisible", valueItem.MinorVisible);
            AddTextBoxInt(ref stackPanel, valueItem, "Step", valueItem.Step);
            AddCheckBox(ref stackPanel, valueItem, "Visible", valueItem.Visible);

            expander.Content = stackPanel;
        }

        private void OnTitleExpanded(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            expander.ExpandedChanged -= OnTitleExpanded;

            // The Title sub-object is read when the expander first fires, not when the panel was
            // built.
            var valueItem = defaultValue.Title;
            var stackPanel = new StackPanel();

            AddComboBoxEnum(ref stackPanel, valueItem, "Alignment", typeof(StringAlignment), valueItem.Alignment);
            AddCheckBox(ref stackPanel, valueItem, "AllowApplyStyle", valueItem.AllowApplyStyle);
            AddCheckBox(ref stackPanel, valueItem, "Antialiasing", valueItem.Antialiasing);
            AddColorButton(ref stackPanel, valueItem, "Color", valueItem.Color.ToWpfColor());
            AddComboBoxEnum(ref stackPanel, valueItem, "Direction", typeof(StiDirection), valueItem.Direction);
            AddFontControl(ref stackPanel, valueItem, "Font", valueItem.Font);
            AddTextBoxString(ref stackPanel, valueItem, "Text", valueItem.Text);

            expander.Content = stackPanel;
        }
        #endregion

        /// <summary>
        /// The base constructor runs first, then Initialize builds the top-level rows before the
        /// editor is returned.
        /// </summary>
        public StiYAxisProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "")
        {
            Initialize();
        }
    }
}
