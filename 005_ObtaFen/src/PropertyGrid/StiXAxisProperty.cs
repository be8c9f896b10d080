/*
 * Builds WPF property-grid editors for three chart axis kinds: a full X axis, a radar X axis and a
 * top X axis. Each editor casts the first object it is given to its axis type. It then fills a
 * StackPanel with one row per setting through the inherited Add* helpers, passing the target
 * object, the property name and the current value. Nested settings sit behind expanders whose
 * handlers build their rows only when the expander first raises ExpandedChanged. The X and top
 * axis editors rebuild their whole panel through Initialize when the AllowApplyStyle check box
 * invokes its callback, which is how the LineColor row is shown or hidden.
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
    /// Editor for a StiXAxis; the attribute keeps it out of design-time component lists. It is the
    /// widest of the three editors here, adding DateTimeStep, Range and ShowXAxis rows to what the
    /// top axis editor offers.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiXAxisProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// The axis being edited, taken from Objs[0]. Every expander handler reads its sub-object
        /// from here, so it must be set before any expander fires; Initialize assigns it before
        /// creating them.
        /// </summary>
        private StiXAxis defaultValue;
        #endregion

        #region Methods

        /// <summary>
        /// Creates a fresh StackPanel, adds the rows in a fixed order, then installs it as Content.
        /// It runs from the constructor and again on each AllowApplyStyle change. Each run discards
        /// the previous panel and its expanders, so the nested rows are built anew on their next
        /// expansion.
        /// </summary>
        private void Initialize()
        {
            // Only the first selected object supplies the values shown. The cast throws
            // InvalidCastException if that object is not a StiXAxis, and an empty Objs array
            // throws IndexOutOfRangeException.
            defaultValue = (StiXAxis)Objs[0];

            StackPanel stackPanel = new StackPanel();
            // The extra callback argument is what sets this row apart from the other check boxes;
            // it lets a change to this setting rebuild the panel.
            AddCheckBox(ref stackPanel, defaultValue, "AllowApplyStyle", defaultValue.AllowApplyStyle, AllowApplyStyleChanged);
            AddComboBoxEnum(ref stackPanel, defaultValue, "ArrowStyle", typeof(StiArrowStyle), defaultValue.ArrowStyle);
            // Each expander receives only a handler here; its child rows do not exist until that
            // handler runs.
            AddExpander(ref stackPanel, "DateTimeStep", OnDateTimeStepExpanded);
            AddExpander(ref stackPanel, "Interaction", OnInteractionExpanded);
            AddExpander(ref stackPanel, "Labels", OnLabelsExpanded);
            // LineColor is offered only while the axis does not take its look from a style. For
            // example, with AllowApplyStyle true the panel has no LineColor row at all. The test
            // runs once per Initialize call, so the rebuild in AllowApplyStyleChanged is what
            // keeps the row in step with the check box.
            if (!defaultValue.AllowApplyStyle)
            {
                // The stored color goes through ToWpfColor before it is handed to the color
                // button.
                AddColorButton(ref stackPanel, defaultValue, "LineColor", defaultValue.LineColor.ToWpfColor());
            }
            // The enum type comes from the runtime type of the current LineStyle value, unlike the
            // other combo boxes in this method, which name their enum type with typeof.
            AddComboBoxEnum(ref stackPanel, defaultValue, "LineStyle", defaultValue.LineStyle.GetType(), defaultValue.LineStyle);
            AddTextBoxFloat(ref stackPanel, defaultValue, "LineWidth", defaultValue.LineWidth);
            AddCheckBox(ref stackPanel, defaultValue, "LogarithmicScale", defaultValue.LogarithmicScale);
            AddExpander(ref stackPanel, "Range", OnRangeExpanded);
            AddCheckBox(ref stackPanel, defaultValue, "ShowEdgeValues", defaultValue.ShowEdgeValues);
            AddComboBoxEnum(ref stackPanel, defaultValue, "ShowXAxis", typeof(StiShowXAxis), defaultValue.ShowXAxis);
            AddCheckBox(ref stackPanel, defaultValue, "StartFromZero", defaultValue.StartFromZero);
            AddExpander(ref stackPanel, "Ticks", OnTicksExpanded);
            AddExpander(ref stackPanel, "Title", OnTitleExpanded);
            AddCheckBox(ref stackPanel, defaultValue, "Visible", defaultValue.Visible);

            // Assigning Content replaces any panel left from an earlier Initialize run.
            this.Content = stackPanel;
        }

        /// <summary>
        /// Rerunning Initialize rereads AllowApplyStyle and re-creates every row, so the LineColor
        /// row appears or disappears in its fixed place between the Labels expander and LineStyle.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            Initialize();
        }

        /// <summary>
        /// Fills the DateTimeStep expander with rows bound to defaultValue.DateTimeStep: a check
        /// box, an integer box and a StiTimeDateStep combo box.
        /// </summary>
        private void OnDateTimeStepExpanded(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // Detaching first means this handler runs once per expander. Later ExpandedChanged
            // events keep the rows already built instead of creating a second panel.
            expander.ExpandedChanged -= OnDateTimeStepExpanded;

            // The sub-object is read at expansion time, not when Initialize ran, so it reflects
            // the axis as it is when the user first opens the group.
            var valueItem = defaultValue.DateTimeStep;
            var stackPanel = new StackPanel();

            AddCheckBox(ref stackPanel, valueItem, "Interpolation", valueItem.Interpolation);
            AddTextBoxInt(ref stackPanel, valueItem, "NumberOfValues", valueItem.NumberOfValues);
            AddComboBoxEnum(ref stackPanel, valueItem, "Step", typeof(StiTimeDateStep), valueItem.Step);

            // The nested panel becomes the expander's content.
            expander.Content = stackPanel;
        }

        /// <summary>
        /// Same build-once pattern as the DateTimeStep handler, here for the two Interaction check
        /// boxes.
        /// </summary>
        private void OnInteractionExpanded(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            expander.ExpandedChanged -= OnInteractionExpanded;

            var valueItem = defaultValue.Interaction;
            var stackPanel = new StackPanel();

            AddCheckBox(ref stackPanel, valueItem, "RangeScrollEnabled", valueItem.RangeScrollEnabled);
            AddCheckBox(ref stackPanel, valueItem, "ShowScrollBar", valueItem.ShowScrollBar);

            expander.Content = stackPanel;
        }

        /// <summary>
        /// Builds the thirteen Labels rows on first expansion. The Labels object has its own
        /// AllowApplyStyle, shown as a plain check box with no rebuild callback, so it never hides
        /// the label Color row.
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
        /// Range rows are Auto plus Minimum and Maximum. The bounds use double text boxes, unlike
        /// the float boxes used for widths and lengths.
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
        /// Ticks rows mix float lengths with integer MinorCount and Step. Ticks.Step gets an
        /// integer box, while Labels.Step gets a float box.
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

        /// <summary>
        /// Title rows. Alignment is a combo box over the StringAlignment enum from System.Drawing.
        /// </summary>
        private void OnTitleExpanded(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            expander.ExpandedChanged -= OnTitleExpanded;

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
        /// The base constructor runs before Initialize reads Objs[0]. When construction returns the
        /// top-level panel is complete, while expander contents are still pending.
        /// </summary>
        public StiXAxisProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "")
        {
            Initialize();
        }
    }

    /// <summary>
    /// Editor for a StiXRadarAxis with just two rows, a Labels expander and Visible. It passes no
    /// AllowApplyStyle callback, so its panel is built only once, from the constructor.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiXRadarAxisProperty : StiProperty
    {
        #region Fields
        private StiXRadarAxis defaultValue;
        #endregion

        #region Methods

        private void Initialize()
        {
            // The cast throws if the first object is not a StiXRadarAxis, and an empty Objs array
            // throws IndexOutOfRangeException.
            defaultValue = (StiXRadarAxis)Objs[0];

            StackPanel stackPanel = new StackPanel();
            AddExpander(ref stackPanel, "Labels", OnLabelsExpanded);
            AddCheckBox(ref stackPanel, defaultValue, "Visible", defaultValue.Visible);

            this.Content = stackPanel;
        }

        /// <summary>
        /// Builds the radar label rows once, then detaches itself like the other expander handlers.
        /// </summary>
        private void OnLabelsExpanded(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            expander.ExpandedChanged -= OnLabelsExpanded;

            var valueItem = defaultValue.Labels;
            var stackPanel = new StackPanel();

            // Radar labels start with a Brush row and add DrawBorder and RotationLabels. They lack
            // the Angle, Placement, Step and TextAlignment rows of the straight-axis labels.
            AddBrushControl(ref stackPanel, valueItem, "Brush", valueItem.Brush);
            AddCheckBox(ref stackPanel, valueItem, "AllowApplyStyle", valueItem.AllowApplyStyle);
            AddCheckBox(ref stackPanel, valueItem, "Antialiasing", valueItem.Antialiasing);
            AddColorButton(ref stackPanel, valueItem, "Color", valueItem.Color.ToWpfColor());
            AddCheckBox(ref stackPanel, valueItem, "DrawBorder", valueItem.DrawBorder);
            AddFontControl(ref stackPanel, valueItem, "Font", valueItem.Font);
            AddTextBoxString(ref stackPanel, valueItem, "Format", valueItem.Format);
            AddCheckBox(ref stackPanel, valueItem, "RotationLabels", valueItem.RotationLabels);
            AddTextBoxString(ref stackPanel, valueItem, "TextAfter", valueItem.TextAfter);
            AddTextBoxString(ref stackPanel, valueItem, "TextBefore", valueItem.TextBefore);
            AddTextBoxFloat(ref stackPanel, valueItem, "Width", valueItem.Width);
            AddCheckBox(ref stackPanel, valueItem, "WordWrap", valueItem.WordWrap);

            expander.Content = stackPanel;
        }
        #endregion

        public StiXRadarAxisProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "")
        {
            Initialize();
        }
    }

    /// <summary>
    /// Editor for a StiXTopAxis. It follows the same flow as the X axis editor, including the
    /// rebuild on AllowApplyStyle, but has no DateTimeStep, Range or ShowXAxis rows.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiXTopAxisProperty : StiProperty
    {
        #region Fields
        private StiXTopAxis defaultValue;
        #endregion

        #region Methods

        private void Initialize()
        {
            // The cast throws if the first object is not a StiXTopAxis; only that object supplies
            // the values shown.
            defaultValue = (StiXTopAxis)Objs[0];

            StackPanel stackPanel = new StackPanel();
            AddCheckBox(ref stackPanel, defaultValue, "AllowApplyStyle", defaultValue.AllowApplyStyle, AllowApplyStyleChanged);
            AddComboBoxEnum(ref stackPanel, defaultValue, "ArrowStyle", typeof(StiArrowStyle), defaultValue.ArrowStyle);
            AddExpander(ref stackPanel, "Interaction", OnInteractionExpanded);
            AddExpander(ref stackPanel, "Labels", OnLabelsExpanded);
            // As in the X axis editor, LineColor is shown only when AllowApplyStyle is false.
            if (!defaultValue.AllowApplyStyle)
            {
                AddColorButton(ref stackPanel, defaultValue, "LineColor", defaultValue.LineColor.ToWpfColor());
            }
            AddComboBoxEnum(ref stackPanel, defaultValue, "LineStyle", defaultValue.LineStyle.GetType(), defaultValue.LineStyle);
            AddTextBoxFloat(ref stackPanel, defaultValue, "LineWidth", defaultValue.LineWidth);
            AddCheckBox(ref stackPanel, defaultValue, "LogarithmicScale", defaultValue.LogarithmicScale);
            AddCheckBox(ref stackPanel, defaultValue, "ShowEdgeValues", defaultValue.ShowEdgeValues);
            AddCheckBox(ref stackPanel, defaultValue, "StartFromZero", defaultValue.StartFromZero);
            AddExpander(ref stackPanel, "Ticks", OnTicksExpanded);
            AddExpander(ref stackPanel, "Title", OnTitleExpanded);
            AddCheckBox(ref stackPanel, defaultValue, "Visible", defaultValue.Visible);

            this.Content = stackPanel;
        }

        /// <summary>
        /// Reruns Initialize so the LineColor row follows the new AllowApplyStyle value; every
        /// expander comes back empty until it is expanded again.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            Initialize();
        }

        private void OnInteractionExpanded(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // Detaching keeps this from building a second panel on later expand or collapse
            // events.
            expander.ExpandedChanged -= OnInteractionExpanded;

            var valueItem = defaultValue.Interaction;
            var stackPanel = new StackPanel();

            AddCheckBox(ref stackPanel, valueItem, "RangeScrollEnabled", valueItem.RangeScrollEnabled);
            AddCheckBox(ref stackPanel, valueItem, "ShowScrollBar", valueItem.ShowScrollBar);

            expander.Content = stackPanel;
        }

        /// <summary>
        /// Same thirteen label rows as the X axis editor, built on first expansion from the current
        /// Labels object.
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
        /// Ticks rows; MinorCount and Step use integer boxes, the lengths use float boxes.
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

        /// <summary>
        /// Title rows, read from defaultValue.Title when the expander first fires.
        /// </summary>
        private void OnTitleExpanded(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            expander.ExpandedChanged -= OnTitleExpanded;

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
        /// Builds the top-level panel right away; nested groups wait for their expanders.
        /// </summary>
        public StiXTopAxisProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "")
        {
            Initialize();
        }
    }
}
