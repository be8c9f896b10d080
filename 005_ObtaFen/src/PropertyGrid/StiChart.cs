/*
 * Builds the WPF property-grid editors for five kinds of chart series label settings: outside-left
 * funnel, outside pie, outside-right funnel, right axis and two-column pie labels. Each class
 * takes the first object of its Objs array, casts it to its labels type, and stacks one editor per
 * property into a new StackPanel that becomes its Content. The AllowApplyStyle check box is the
 * only editor wired to a callback, which calls Initialize again to build a new panel. While
 * AllowApplyStyle is true, the border colour, brush, font, label colour and (for the pie types)
 * line colour editors are left out. The constructor calls base with a null third argument and then
 * calls Initialize, so the panel exists as soon as the object is created.
 */
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.PropertyGrid;
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid {
    /// <summary>
    /// Property editor for StiOutsideLeftFunnelLabels; it has the same editor set as the
    /// right-funnel class below and differs from the pie classes by an Angle box, no ShowInPercent,
    /// ShowValue, AutoRotate or line editors.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiSeriesOutsideLeftFunnelLabelsProperty : StiProperty {
        /// <summary>
        /// Called from the constructor and again whenever AllowApplyStyle changes; each call
        /// rereads every property from the labels object, so the editors always start from its
        /// current values.
        /// </summary>
        private void Initialize() {
            // Only the first selected object is shown; an empty Objs array throws
            // IndexOutOfRangeException and an object of another type fails the cast with
            // InvalidCastException.
            StiOutsideLeftFunnelLabels labels = (StiOutsideLeftFunnelLabels)this.Objs[0];

            // A new panel is built on each call rather than editing the old one, so editors hidden
            // or shown by AllowApplyStyle need no separate add or remove logic.
            StackPanel panel = new StackPanel();
            // The extra argument hands AllowApplyStyleChanged to the check box; it is the only
            // editor here with such a handler, because it alone changes which other editors should
            // exist.
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.AllowApplyStyle), labels.AllowApplyStyle, this.AllowApplyStyleChanged);
            // Angle is edited as a float, unlike Step and Width, which use integer text boxes
            // further down.
            this.AddTextBoxFloat(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.Angle), labels.Angle);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.Antialiasing), labels.Antialiasing);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.DrawBorder), labels.DrawBorder);
            // Style-driven values are hidden while AllowApplyStyle is true; with AllowApplyStyle
            // false, BorderColor, Brush and Font appear here, between DrawBorder and Format.
            if (!labels.AllowApplyStyle) {
                // The stored colour is converted with ToWpfColor before it goes to the WPF colour
                // button.
                this.AddColorButton(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.BorderColor), labels.BorderColor.ToWpfColor());
                this.AddBrushControl(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.Brush), labels.Brush);
                this.AddFontControl(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.Font), labels.Font);
            }
            this.AddTextBoxString(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.Format), labels.Format);
            // A second check of the same flag keeps LabelColor after Format instead of grouping it
            // with the block above, which preserves the panel order.
            if (!labels.AllowApplyStyle) {
                this.AddColorButton(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.LabelColor), labels.LabelColor.ToWpfColor());
            }
            // LegendValueType and ValueType below both use the StiSeriesLabelsValueType enum for
            // their choices, so both combo boxes offer the same list.
            this.AddComboBoxEnum(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.LegendValueType), typeof(StiSeriesLabelsValueType), labels.LegendValueType);
            this.AddComboBoxEnum(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.MarkerAlignment), typeof(StiMarkerAlignment), labels.MarkerAlignment);
            // MarkerSize goes through AddTextBoxSizeInt, not the plain integer box used for Step
            // and Width.
            this.AddTextBoxSizeInt(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.MarkerSize), labels.MarkerSize);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.MarkerVisible), labels.MarkerVisible);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.PreventIntersection), labels.PreventIntersection);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.ShowNulls), labels.ShowNulls);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.ShowZeros), labels.ShowZeros);
            this.AddTextBoxInt(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.Step), labels.Step);
            this.AddTextBoxString(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.TextAfter), labels.TextAfter);
            this.AddTextBoxString(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.TextBefore), labels.TextBefore);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.UseSeriesColor), labels.UseSeriesColor);
            this.AddComboBoxEnum(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.ValueType), typeof(StiSeriesLabelsValueType), labels.ValueType);
            this.AddTextBoxString(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.ValueTypeSeparator), labels.ValueTypeSeparator);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.Visible), labels.Visible);
            this.AddTextBoxInt(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.Width), labels.Width);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideLeftFunnelLabels.WordWrap), labels.WordWrap);

            // Replacing Content drops the previous panel and its editors; after a rebuild the user
            // sees only the newly created controls.
            this.Content = panel;
        }

        /// <summary>
        /// Rebuilds the whole panel so the hidden style editors appear or disappear to match the
        /// new AllowApplyStyle value.
        /// </summary>
        private void AllowApplyStyleChanged() {
            this.Initialize();
        }

        #region class StiSeriesOutsideLeftFunnelLabelsProperty
        /// <summary>
        /// Calls Initialize once after the base constructor has stored objs, since Initialize reads
        /// Objs[0].
        /// </summary>
        public StiSeriesOutsideLeftFunnelLabelsProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, null) {
            this.Initialize();
        }
        #endregion
    }

    /// <summary>
    /// Property editor for StiOutsidePieLabels; compared with the funnel classes it has no Angle
    /// but adds AutoRotate, LineLength, LineColor, ShowInPercent and ShowValue.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiSeriesOutsidePieLabelsProperty : StiProperty {
        private void Initialize() {
            // Same single-object rule as the other classes: Objs[0] must be StiOutsidePieLabels.
            StiOutsidePieLabels labels = (StiOutsidePieLabels)this.Objs[0];

            StackPanel panel = new StackPanel();
            // As in every class here, AllowApplyStyle is the first editor and triggers a full
            // rebuild through AllowApplyStyleChanged.
            this.AddCheckBox(ref panel, labels, nameof(StiOutsidePieLabels.AllowApplyStyle), labels.AllowApplyStyle, this.AllowApplyStyleChanged);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsidePieLabels.Antialiasing), labels.Antialiasing);
            // AutoRotate takes the place that Angle has in the funnel and axis classes.
            this.AddCheckBox(ref panel, labels, nameof(StiOutsidePieLabels.AutoRotate), labels.AutoRotate);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsidePieLabels.DrawBorder), labels.DrawBorder);
            // With AllowApplyStyle false, BorderColor, Brush and Font are added here; with it true
            // they are skipped entirely.
            if (!labels.AllowApplyStyle) {
                this.AddColorButton(ref panel, labels, nameof(StiOutsidePieLabels.BorderColor), labels.BorderColor.ToWpfColor());
                this.AddBrushControl(ref panel, labels, nameof(StiOutsidePieLabels.Brush), labels.Brush);
                this.AddFontControl(ref panel, labels, nameof(StiOutsidePieLabels.Font), labels.Font);
            }
            this.AddTextBoxString(ref panel, labels, nameof(StiOutsidePieLabels.Format), labels.Format);
            // LabelColor is checked separately so it sits after Format in the panel.
            if (!labels.AllowApplyStyle) {
                this.AddColorButton(ref panel, labels, nameof(StiOutsidePieLabels.LabelColor), labels.LabelColor.ToWpfColor());
            }
            // LineLength is a float box and stays visible whatever AllowApplyStyle is; only its
            // colour depends on the flag.
            this.AddTextBoxFloat(ref panel, labels, nameof(StiOutsidePieLabels.LineLength), labels.LineLength);
            // LineColor follows the same style rule as the other colours, so with AllowApplyStyle
            // true the line length can be edited but not its colour.
            if (!labels.AllowApplyStyle) {
                this.AddColorButton(ref panel, labels, nameof(StiOutsidePieLabels.LineColor), labels.LineColor.ToWpfColor());
            }
            this.AddComboBoxEnum(ref panel, labels, nameof(StiOutsidePieLabels.LegendValueType), typeof(StiSeriesLabelsValueType), labels.LegendValueType);
            this.AddComboBoxEnum(ref panel, labels, nameof(StiOutsidePieLabels.MarkerAlignment), typeof(StiMarkerAlignment), labels.MarkerAlignment);
            this.AddTextBoxSizeInt(ref panel, labels, nameof(StiOutsidePieLabels.MarkerSize), labels.MarkerSize);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsidePieLabels.MarkerVisible), labels.MarkerVisible);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsidePieLabels.PreventIntersection), labels.PreventIntersection);
            // ShowInPercent and ShowValue appear in this class and the two-column pie class;
            // ShowInPercent also appears in the right-axis class.
            this.AddCheckBox(ref panel, labels, nameof(StiOutsidePieLabels.ShowInPercent), labels.ShowInPercent);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsidePieLabels.ShowNulls), labels.ShowNulls);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsidePieLabels.ShowValue), labels.ShowValue);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsidePieLabels.ShowZeros), labels.ShowZeros);
            this.AddTextBoxInt(ref panel, labels, nameof(StiOutsidePieLabels.Step), labels.Step);
            this.AddTextBoxString(ref panel, labels, nameof(StiOutsidePieLabels.TextAfter), labels.TextAfter);
            this.AddTextBoxString(ref panel, labels, nameof(StiOutsidePieLabels.TextBefore), labels.TextBefore);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsidePieLabels.UseSeriesColor), labels.UseSeriesColor);
            // ValueType shares the StiSeriesLabelsValueType list with LegendValueType above.
            this.AddComboBoxEnum(ref panel, labels, nameof(StiOutsidePieLabels.ValueType), typeof(StiSeriesLabelsValueType), labels.ValueType);
            this.AddTextBoxString(ref panel, labels, nameof(StiOutsidePieLabels.ValueTypeSeparator), labels.ValueTypeSeparator);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsidePieLabels.Visible), labels.Visible);
            this.AddTextBoxInt(ref panel, labels, nameof(StiOutsidePieLabels.Width), labels.Width);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsidePieLabels.WordWrap), labels.WordWrap);

            // Setting Content last means the panel is shown only once every editor has been added.
            this.Content = panel;
        }

        /// <summary>
        /// Callback for the AllowApplyStyle check box; rebuilds from the current property values.
        /// </summary>
        private void AllowApplyStyleChanged() {
            this.Initialize();
        }

        #region class StiSeriesOutsidePieLabelsProperty
        /// <summary>
        /// Base constructor first, then Initialize, since Initialize depends on Objs.
        /// </summary>
        public StiSeriesOutsidePieLabelsProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
           : base(propertyGrid, objs, null) {
            this.Initialize();
        }
        #endregion
    }

    /// <summary>
    /// Property editor for StiOutsideRightFunnelLabels; its editors and their order match the
    /// left-funnel class exactly, only the labels type differs.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiSeriesOutsideRightFunnelLabelsProperty : StiProperty {
        private void Initialize() {
            // Objs[0] must be StiOutsideRightFunnelLabels or the cast throws.
            StiOutsideRightFunnelLabels labels = (StiOutsideRightFunnelLabels)this.Objs[0];

            StackPanel panel = new StackPanel();
            // The callback on this check box is what keeps the style-dependent editors below in
            // step with the flag.
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideRightFunnelLabels.AllowApplyStyle), labels.AllowApplyStyle, this.AllowApplyStyleChanged);
            this.AddTextBoxFloat(ref panel, labels, nameof(StiOutsideRightFunnelLabels.Angle), labels.Angle);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideRightFunnelLabels.Antialiasing), labels.Antialiasing);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideRightFunnelLabels.DrawBorder), labels.DrawBorder);
            // BorderColor, Brush and Font show only while AllowApplyStyle is false.
            if (!labels.AllowApplyStyle) {
                this.AddColorButton(ref panel, labels, nameof(StiOutsideRightFunnelLabels.BorderColor), labels.BorderColor.ToWpfColor());
                this.AddBrushControl(ref panel, labels, nameof(StiOutsideRightFunnelLabels.Brush), labels.Brush);
                this.AddFontControl(ref panel, labels, nameof(StiOutsideRightFunnelLabels.Font), labels.Font);
            }
            this.AddTextBoxString(ref panel, labels, nameof(StiOutsideRightFunnelLabels.Format), labels.Format);
            // LabelColor, like the block above, is hidden while the style flag is set.
            if (!labels.AllowApplyStyle) {
                this.AddColorButton(ref panel, labels, nameof(StiOutsideRightFunnelLabels.LabelColor), labels.LabelColor.ToWpfColor());
            }
            this.AddComboBoxEnum(ref panel, labels, nameof(StiOutsideRightFunnelLabels.LegendValueType), typeof(StiSeriesLabelsValueType), labels.LegendValueType);
            // MarkerAlignment uses the StiMarkerAlignment enum, the only combo box not based on
            // StiSeriesLabelsValueType.
            this.AddComboBoxEnum(ref panel, labels, nameof(StiOutsideRightFunnelLabels.MarkerAlignment), typeof(StiMarkerAlignment), labels.MarkerAlignment);
            this.AddTextBoxSizeInt(ref panel, labels, nameof(StiOutsideRightFunnelLabels.MarkerSize), labels.MarkerSize);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideRightFunnelLabels.MarkerVisible), labels.MarkerVisible);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideRightFunnelLabels.PreventIntersection), labels.PreventIntersection);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideRightFunnelLabels.ShowNulls), labels.ShowNulls);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideRightFunnelLabels.ShowZeros), labels.ShowZeros);
            this.AddTextBoxInt(ref panel, labels, nameof(StiOutsideRightFunnelLabels.Step), labels.Step);
            this.AddTextBoxString(ref panel, labels, nameof(StiOutsideRightFunnelLabels.TextAfter), labels.TextAfter);
            this.AddTextBoxString(ref panel, labels, nameof(StiOutsideRightFunnelLabels.TextBefore), labels.TextBefore);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideRightFunnelLabels.UseSeriesColor), labels.UseSeriesColor);
            this.AddComboBoxEnum(ref panel, labels, nameof(StiOutsideRightFunnelLabels.ValueType), typeof(StiSeriesLabelsValueType), labels.ValueType);
            this.AddTextBoxString(ref panel, labels, nameof(StiOutsideRightFunnelLabels.ValueTypeSeparator), labels.ValueTypeSeparator);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideRightFunnelLabels.Visible), labels.Visible);
            this.AddTextBoxInt(ref panel, labels, nameof(StiOutsideRightFunnelLabels.Width), labels.Width);
            this.AddCheckBox(ref panel, labels, nameof(StiOutsideRightFunnelLabels.WordWrap), labels.WordWrap);

            // The newly built panel replaces any earlier one.
            this.Content = panel;
        }

        /// <summary>
        /// Runs Initialize again so the panel reflects the new AllowApplyStyle value.
        /// </summary>
        private void AllowApplyStyleChanged() {
            this.Initialize();
        }

        #region class StiSeriesOutsideRightFunnelLabelsProperty
        /// <summary>
        /// Builds the panel at construction time through Initialize.
        /// </summary>
        public StiSeriesOutsideRightFunnelLabelsProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, null) {
            this.Initialize();
        }
        #endregion
    }

    /// <summary>
    /// Property editor for StiRightAxisLabels; like the funnel classes it has an Angle box and no
    /// line editors, and like the pie classes it adds ShowInPercent, though not ShowValue.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiSeriesRightAxisLabelsProperty : StiProperty {
        private void Initialize() {
            // Objs[0] must be StiRightAxisLabels; any further selected objects are not read.
            StiRightAxisLabels labels = (StiRightAxisLabels)this.Objs[0];

            StackPanel panel = new StackPanel();
            this.AddCheckBox(ref panel, labels, nameof(StiRightAxisLabels.AllowApplyStyle), labels.AllowApplyStyle, this.AllowApplyStyleChanged);
            this.AddTextBoxFloat(ref panel, labels, nameof(StiRightAxisLabels.Angle), labels.Angle);
            this.AddCheckBox(ref panel, labels, nameof(StiRightAxisLabels.Antialiasing), labels.Antialiasing);
            this.AddCheckBox(ref panel, labels, nameof(StiRightAxisLabels.DrawBorder), labels.DrawBorder);
            // With AllowApplyStyle false the three style editors appear here; with it true the
            // panel goes straight from DrawBorder to Format.
            if (!labels.AllowApplyStyle) {
                this.AddColorButton(ref panel, labels, nameof(StiRightAxisLabels.BorderColor), labels.BorderColor.ToWpfColor());
                this.AddBrushControl(ref panel, labels, nameof(StiRightAxisLabels.Brush), labels.Brush);
                this.AddFontControl(ref panel, labels, nameof(StiRightAxisLabels.Font), labels.Font);
            }
            this.AddTextBoxString(ref panel, labels, nameof(StiRightAxisLabels.Format), labels.Format);
            // LabelColor is also hidden while AllowApplyStyle is true.
            if (!labels.AllowApplyStyle) {
                this.AddColorButton(ref panel, labels, nameof(StiRightAxisLabels.LabelColor), labels.LabelColor.ToWpfColor());
            }
            this.AddComboBoxEnum(ref panel, labels, nameof(StiRightAxisLabels.LegendValueType), typeof(StiSeriesLabelsValueType), labels.LegendValueType);
            this.AddComboBoxEnum(ref panel, labels, nameof(StiRightAxisLabels.MarkerAlignment), typeof(StiMarkerAlignment), labels.MarkerAlignment);
            this.AddTextBoxSizeInt(ref panel, labels, nameof(StiRightAxisLabels.MarkerSize), labels.MarkerSize);
            this.AddCheckBox(ref panel, labels, nameof(StiRightAxisLabels.MarkerVisible), labels.MarkerVisible);
            this.AddCheckBox(ref panel, labels, nameof(StiRightAxisLabels.PreventIntersection), labels.PreventIntersection);
            // ShowInPercent sits between PreventIntersection and ShowNulls, matching its place in
            // the pie classes.
            this.AddCheckBox(ref panel, labels, nameof(StiRightAxisLabels.ShowInPercent), labels.ShowInPercent);
            this.AddCheckBox(ref panel, labels, nameof(StiRightAxisLabels.ShowNulls), labels.ShowNulls);
            this.AddCheckBox(ref panel, labels, nameof(StiRightAxisLabels.ShowZeros), labels.ShowZeros);
            this.AddTextBoxInt(ref panel, labels, nameof(StiRightAxisLabels.Step), labels.Step);
            this.AddTextBoxString(ref panel, labels, nameof(StiRightAxisLabels.TextAfter), labels.TextAfter);
            this.AddTextBoxString(ref panel, labels, nameof(StiRightAxisLabels.TextBefore), labels.TextBefore);
            this.AddCheckBox(ref panel, labels, nameof(StiRightAxisLabels.UseSeriesColor), labels.UseSeriesColor);
            this.AddComboBoxEnum(ref panel, labels, nameof(StiRightAxisLabels.ValueType), typeof(StiSeriesLabelsValueType), labels.ValueType);
            this.AddTextBoxString(ref panel, labels, nameof(StiRightAxisLabels.ValueTypeSeparator), labels.ValueTypeSeparator);
            this.AddCheckBox(ref panel, labels, nameof(StiRightAxisLabels.Visible), labels.Visible);
            this.AddTextBoxInt(ref panel, labels, nameof(StiRightAxisLabels.Width), labels.Width);
            this.AddCheckBox(ref panel, labels, nameof(StiRightAxisLabels.WordWrap), labels.WordWrap);

            // Only this last step makes the new editors visible.
            this.Content = panel;
        }

        /// <summary>
        /// Rebuilds the panel after the AllowApplyStyle check box changes.
        /// </summary>
        private void AllowApplyStyleChanged() {
            this.Initialize();
        }

        #region class StiSeriesRightAxisLabelsProperty
        /// <summary>
        /// Initialize runs once here and again on each AllowApplyStyle change.
        /// </summary>
        public StiSeriesRightAxisLabelsProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, null) {
            this.Initialize();
        }
        #endregion
    }

    /// <summary>
    /// Property editor for StiTwoColumnsPieLabels; its editors match the outside-pie class except
    /// that there is no AutoRotate check box.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiSeriesTwoColumnsPieLabelsProperty : StiProperty {
        private void Initialize() {
            // Objs[0] must be StiTwoColumnsPieLabels.
            StiTwoColumnsPieLabels labels = (StiTwoColumnsPieLabels)this.Objs[0];

            StackPanel panel = new StackPanel();
            this.AddCheckBox(ref panel, labels, nameof(StiTwoColumnsPieLabels.AllowApplyStyle), labels.AllowApplyStyle, this.AllowApplyStyleChanged);
            this.AddCheckBox(ref panel, labels, nameof(StiTwoColumnsPieLabels.Antialiasing), labels.Antialiasing);
            this.AddCheckBox(ref panel, labels, nameof(StiTwoColumnsPieLabels.DrawBorder), labels.DrawBorder);
            // BorderColor, Brush and Font are added only when AllowApplyStyle is false.
            if (!labels.AllowApplyStyle) {
                this.AddColorButton(ref panel, labels, nameof(StiTwoColumnsPieLabels.BorderColor), labels.BorderColor.ToWpfColor());
                this.AddBrushControl(ref panel, labels, nameof(StiTwoColumnsPieLabels.Brush), labels.Brush);
                this.AddFontControl(ref panel, labels, nameof(StiTwoColumnsPieLabels.Font), labels.Font);
            }
            this.AddTextBoxString(ref panel, labels, nameof(StiTwoColumnsPieLabels.Format), labels.Format);
            if (!labels.AllowApplyStyle) {
                this.AddColorButton(ref panel, labels, nameof(StiTwoColumnsPieLabels.LabelColor), labels.LabelColor.ToWpfColor());
            }
            // LineLength is always shown; the following LineColor editor is the one that depends
            // on the style flag.
            this.AddTextBoxFloat(ref panel, labels, nameof(StiTwoColumnsPieLabels.LineLength), labels.LineLength);
            // With AllowApplyStyle true this block is skipped, so LegendValueType comes straight
            // after LineLength.
            if (!labels.AllowApplyStyle) {
                this.AddColorButton(ref panel, labels, nameof(StiTwoColumnsPieLabels.LineColor), labels.LineColor.ToWpfColor());
            }
            this.AddComboBoxEnum(ref panel, labels, nameof(StiTwoColumnsPieLabels.LegendValueType), typeof(StiSeriesLabelsValueType), labels.LegendValueType);
            this.AddComboBoxEnum(ref panel, labels, nameof(StiTwoColumnsPieLabels.MarkerAlignment), typeof(StiMarkerAlignment), labels.MarkerAlignment);
            this.AddTextBoxSizeInt(ref panel, labels, nameof(StiTwoColumnsPieLabels.MarkerSize), labels.MarkerSize);
            this.AddCheckBox(ref panel, labels, nameof(StiTwoColumnsPieLabels.MarkerVisible), labels.MarkerVisible);
            this.AddCheckBox(ref panel, labels, nameof(StiTwoColumnsPieLabels.PreventIntersection), labels.PreventIntersection);
            // ShowInPercent and ShowValue are both offered here, as in the outside-pie class.
            this.AddCheckBox(ref panel, labels, nameof(StiTwoColumnsPieLabels.ShowInPercent), labels.ShowInPercent);
            this.AddCheckBox(ref panel, labels, nameof(StiTwoColumnsPieLabels.ShowNulls), labels.ShowNulls);
            this.AddCheckBox(ref panel, labels, nameof(StiTwoColumnsPieLabels.ShowValue), labels.ShowValue);
            this.AddCheckBox(ref panel, labels, nameof(StiTwoColumnsPieLabels.ShowZeros), labels.ShowZeros);
            this.AddTextBoxInt(ref panel, labels, nameof(StiTwoColumnsPieLabels.Step), labels.Step);
            this.AddTextBoxString(ref panel, labels, nameof(StiTwoColumnsPieLabels.TextAfter), labels.TextAfter);
            this.AddTextBoxString(ref panel, labels, nameof(StiTwoColumnsPieLabels.TextBefore), labels.TextBefore);
            this.AddCheckBox(ref panel, labels, nameof(StiTwoColumnsPieLabels.UseSeriesColor), labels.UseSeriesColor);
            this.AddComboBoxEnum(ref panel, labels, nameof(StiTwoColumnsPieLabels.ValueType), typeof(StiSeriesLabelsValueType), labels.ValueType);
            this.AddTextBoxString(ref panel, labels, nameof(StiTwoColumnsPieLabels.ValueTypeSeparator), labels.ValueTypeSeparator);
            this.AddCheckBox(ref panel, labels, nameof(StiTwoColumnsPieLabels.Visible), labels.Visible);
            this.AddTextBoxInt(ref panel, labels, nameof(StiTwoColumnsPieLabels.Width), labels.Width);
            this.AddCheckBox(ref panel, labels, nameof(StiTwoColumnsPieLabels.WordWrap), labels.WordWrap);

            // Replaces any earlier panel with the one just built.
            this.Content = panel;
        }

        /// <summary>
        /// Called back from the AllowApplyStyle check box; rebuilding shows or hides the four
        /// style-dependent editors.
        /// </summary>
        private void AllowApplyStyleChanged() {
            this.Initialize();
        }

        #region class StiSeriesTwoColumnsPieLabelsProperty
        /// <summary>
        /// Base constructor stores the objects, then Initialize builds the first panel from
        /// Objs[0].
        /// </summary>
        public StiSeriesTwoColumnsPieLabelsProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, null) {
            this.Initialize();
        }
        #endregion
    }
}
