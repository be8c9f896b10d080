/*
 * Builds the designer property-grid row for a chart's Area property as one collapsible expander
 * whose editor rows are made only when it is first opened. Initialize reads the Area of the first
 * selected chart and stores it in one of two fields according to its runtime type. The expander's
 * ExpandedChanged handler then checks which field is set and builds either a short pie-area editor
 * or a full axis-area editor. The axis-area editor nests further expanders for grid lines,
 * interlacing and the four axes, and each gets a builder method here that adds one typed control
 * per property of a sub-object. Every nested builder reads through defaultAxisArea, so it relies
 * on Initialize having stored an axis area first.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// Property-grid entry for a chart's Area. The base class is given the property name "Area", so
    /// the header and any base-class handling use that name. This class only decides which controls
    /// to create and which area object they point at.
    /// </summary>
    public class StiAreaProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Set by Initialize when the chart's area is a StiAxisArea. It holds the same object the
        /// chart's Area returns, not a copy, so the controls built from it act on the chart's live
        /// area. If it is non-null the axis-area editor is chosen.
        /// </summary>
        private StiAxisArea defaultAxisArea = null;
        /// <summary>
        /// Set by Initialize only when the area is not a StiAxisArea. It is read only by
        /// CreatePieAreaEditor, which runs when defaultAxisArea is null.
        /// </summary>
        private StiArea defaultPieArea = null;
        #endregion

        #region Methods
        /// <summary>
        /// Callback handed to the LogarithmicScale and Visible check boxes of each axis, so that
        /// toggling them also asks the base class for a report update. The other controls are added
        /// without a callback.
        /// </summary>
        private void UpdatePage()
        {
            // The four flags go unchanged to the base class's UpdateReport. Only the second is
            // true, and their meaning is decided there.
            UpdateReport(false, true, false, false);
        }
        #endregion

        #region Methods.CreateEditor
        /// <summary>
        /// Handles the first expand of the top-level Area expander by filling it with editor rows.
        /// This defers building the large axis-area control tree until the user actually opens the
        /// row.
        /// </summary>
        private void expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            PropertyGridExpander expander = (PropertyGridExpander)sender;
            // The handler removes itself before doing anything else, so this subscription fires at
            // most once, even when the expander is opened and closed again later.
            expander.ExpandedChanged -= expander_ExpandedChanged;

            // Nothing is built while collapsed. IsBuild stops a second build if the content was
            // already made, which keeps the controls from being duplicated.
            if ((!expander.IsExpanded) || expander.IsBuild) return;
            // Marked before the editors are created, so that anything reacting to this expander
            // while the content is being built sees it as already built.
            expander.IsBuild = true;

            // All rows go into one vertical StackPanel, which shows its children in the order the
            // Add helpers put them in.
            StackPanel expanderContent = new StackPanel();
            // Chooses by which field Initialize set: a non-null axis area means the axis editor,
            // and anything else falls to the pie-area editor.
            if (defaultAxisArea != null)
                CreateAxisAreaEditor(expanderContent);
            else
                CreatePieAreaEditor(expanderContent);

            // The panel is attached only after every row has been added, so the expander shows the
            // finished list in one step.
            expander.Content = expanderContent;
        }

        /// <summary>
        /// Editor for an area that is not a StiAxisArea. It offers only the four members read here:
        /// fill brush, style-application flag, border colour and shadow. It dereferences
        /// defaultPieArea directly.
        /// </summary>
        private void CreatePieAreaEditor(StackPanel expanderContent)
        {
            // Each Add helper gets the target object, the property name and its current value read
            // from that same object. The name string and the member read in the last argument must
            // match, or the control would show one property and be labelled as another.
            AddBrushControl(ref expanderContent, defaultPieArea, "Brush", defaultPieArea.Brush);
            AddCheckBox(ref expanderContent, defaultPieArea, "AllowApplyStyle", defaultPieArea.AllowApplyStyle);
            AddColorButton(ref expanderContent, defaultPieArea, "BorderColor", defaultPieArea.BorderColor);
            AddCheckBox(ref expanderContent, defaultPieArea, "ShowShadow", defaultPieArea.ShowShadow);
        }

        /// <summary>
        /// Editor for axis-based chart areas. Plain members of the area get controls directly. Grid
        /// lines, interlacing and each axis get a nested expander built by a dedicated method
        /// below, so that method, not this one, decides their rows.
        /// </summary>
        private void CreateAxisAreaEditor(StackPanel expanderContent)
        {
            // The first four rows edit the area object itself, in the same shape as the pie
            // editor, plus ColorEach.
            AddBrushControl(ref expanderContent, defaultAxisArea, "Brush", defaultAxisArea.Brush);
            AddCheckBox(ref expanderContent, defaultAxisArea, "AllowApplyStyle", defaultAxisArea.AllowApplyStyle);
            AddColorButton(ref expanderContent, defaultAxisArea, "BorderColor", defaultAxisArea.BorderColor);
            AddCheckBox(ref expanderContent, defaultAxisArea, "ColorEach", defaultAxisArea.ColorEach);
            // AddExpander is passed a builder method instead of having rows added here. The nested
            // rows are created by AddExpander's own handling of that builder, using the shared
            // defaultAxisArea.
            AddExpander(ref expanderContent, "GridLinesHor", CreateEditorGridLinesHor);
            AddExpander(ref expanderContent, "GridLinesHorRight", CreateEditorGridLinesHorRight);
            AddExpander(ref expanderContent, "GridLinesVert", CreateEditorGridLinesVert);
            AddExpander(ref expanderContent, "InterlacingHor", CreateEditorInterlacingHor);
            AddExpander(ref expanderContent, "InterlacingVert", CreateEditorInterlacingVert);
            // These check boxes edit the area directly. They carry no UpdatePage callback, unlike
            // the axis LogarithmicScale and Visible toggles.
            AddCheckBox(ref expanderContent, defaultAxisArea, "ReverseHor", defaultAxisArea.ReverseHor);
            AddCheckBox(ref expanderContent, defaultAxisArea, "ReverseVert", defaultAxisArea.ReverseVert);
            AddCheckBox(ref expanderContent, defaultAxisArea, "ShowShadow", defaultAxisArea.ShowShadow);
            // One nested expander per axis. YAxis is paired with the builder named
            // CreateEditorYRightAxisAxis's sibling, and YRightAxis with
            // CreateEditorYRightAxisAxis, so the expander title and the method name do not follow
            // the same pattern.
            AddExpander(ref expanderContent, "XAxis", CreateEditorXAxis);
            AddExpander(ref expanderContent, "XTopAxis", CreateEditorXTopAxis);
            AddExpander(ref expanderContent, "YAxis", CreateEditorYAxis);
            AddExpander(ref expanderContent, "YRightAxis", CreateEditorYRightAxisAxis);
        }

        /// <summary>
        /// Rows for the horizontal grid lines. It covers major colour and style, the minor-line
        /// colour, count, style and visibility, and overall visibility.
        /// </summary>
        private void CreateEditorGridLinesHor(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.GridLinesHor, "AllowApplyStyle", defaultAxisArea.GridLinesHor.AllowApplyStyle);
            AddColorButton(ref expanderContent, defaultAxisArea.GridLinesHor, "Color", defaultAxisArea.GridLinesHor.Color);
            AddColorButton(ref expanderContent, defaultAxisArea.GridLinesHor, "MinorColor", defaultAxisArea.GridLinesHor.MinorColor);
            // MinorCount goes through the int text box, so the typed value has to be a whole
            // number to match the property's type.
            AddTextBoxInt(ref expanderContent, defaultAxisArea.GridLinesHor, "MinorCount", defaultAxisArea.GridLinesHor.MinorCount);
            // Here MinorStyle uses an enum combo box built from StiPenStyle's values. The
            // right-hand and vertical grid-line builders instead give MinorStyle a style control.
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.GridLinesHor, "MinorStyle", typeof(StiPenStyle), defaultAxisArea.GridLinesHor.MinorStyle);
            AddCheckBox(ref expanderContent, defaultAxisArea.GridLinesHor, "MinorVisible", defaultAxisArea.GridLinesHor.MinorVisible);
            // Style for the major lines uses the style control, as in the other grid-line
            // builders.
            AddStyleControl(ref expanderContent, defaultAxisArea.GridLinesHor, "Style", defaultAxisArea.GridLinesHor.Style);
            AddCheckBox(ref expanderContent, defaultAxisArea.GridLinesHor, "Visible", defaultAxisArea.GridLinesHor.Visible);
        }

        /// <summary>
        /// Rows for the right-hand horizontal grid lines. The property list matches
        /// CreateEditorGridLinesHor, but MinorStyle is edited with AddStyleControl rather than a
        /// StiPenStyle combo box.
        /// </summary>
        private void CreateEditorGridLinesHorRight(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.GridLinesHorRight, "AllowApplyStyle", defaultAxisArea.GridLinesHorRight.AllowApplyStyle);
            AddColorButton(ref expanderContent, defaultAxisArea.GridLinesHorRight, "Color", defaultAxisArea.GridLinesHorRight.Color);
            AddColorButton(ref expanderContent, defaultAxisArea.GridLinesHorRight, "MinorColor", defaultAxisArea.GridLinesHorRight.MinorColor);
            AddTextBoxInt(ref expanderContent, defaultAxisArea.GridLinesHorRight, "MinorCount", defaultAxisArea.GridLinesHorRight.MinorCount);
            AddStyleControl(ref expanderContent, defaultAxisArea.GridLinesHorRight, "MinorStyle", defaultAxisArea.GridLinesHorRight.MinorStyle);
            AddCheckBox(ref expanderContent, defaultAxisArea.GridLinesHorRight, "MinorVisible", defaultAxisArea.GridLinesHorRight.MinorVisible);
            AddStyleControl(ref expanderContent, defaultAxisArea.GridLinesHorRight, "Style", defaultAxisArea.GridLinesHorRight.Style);
            AddCheckBox(ref expanderContent, defaultAxisArea.GridLinesHorRight, "Visible", defaultAxisArea.GridLinesHorRight.Visible);
        }

        /// <summary>
        /// Rows for the vertical grid lines. It has the same members and control types as the
        /// right-hand horizontal builder, including AddStyleControl for MinorStyle.
        /// </summary>
        private void CreateEditorGridLinesVert(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.GridLinesVert, "AllowApplyStyle", defaultAxisArea.GridLinesVert.AllowApplyStyle);
            AddColorButton(ref expanderContent, defaultAxisArea.GridLinesVert, "Color", defaultAxisArea.GridLinesVert.Color);
            AddColorButton(ref expanderContent, defaultAxisArea.GridLinesVert, "MinorColor", defaultAxisArea.GridLinesVert.MinorColor);
            AddTextBoxInt(ref expanderContent, defaultAxisArea.GridLinesVert, "MinorCount", defaultAxisArea.GridLinesVert.MinorCount);
            AddStyleControl(ref expanderContent, defaultAxisArea.GridLinesVert, "MinorStyle", defaultAxisArea.GridLinesVert.MinorStyle);
            AddCheckBox(ref expanderContent, defaultAxisArea.GridLinesVert, "MinorVisible", defaultAxisArea.GridLinesVert.MinorVisible);
            AddStyleControl(ref expanderContent, defaultAxisArea.GridLinesVert, "Style", defaultAxisArea.GridLinesVert.Style);
            AddCheckBox(ref expanderContent, defaultAxisArea.GridLinesVert, "Visible", defaultAxisArea.GridLinesVert.Visible);
        }

        /// <summary>
        /// Rows for horizontal interlacing, which has only three editable members: style flag,
        /// interlaced brush and visibility.
        /// </summary>
        private void CreateEditorInterlacingHor(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.InterlacingHor, "AllowApplyStyle", defaultAxisArea.InterlacingHor.AllowApplyStyle);
            // InterlacedBrush uses the same brush control as the area's main Brush row.
            AddBrushControl(ref expanderContent, defaultAxisArea.InterlacingHor, "InterlacedBrush", defaultAxisArea.InterlacingHor.InterlacedBrush);
            AddCheckBox(ref expanderContent, defaultAxisArea.InterlacingHor, "Visible", defaultAxisArea.InterlacingHor.Visible);
        }

        /// <summary>
        /// Vertical counterpart of CreateEditorInterlacingHor, with the same three rows applied to
        /// InterlacingVert.
        /// </summary>
        private void CreateEditorInterlacingVert(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.InterlacingVert, "AllowApplyStyle", defaultAxisArea.InterlacingVert.AllowApplyStyle);
            AddBrushControl(ref expanderContent, defaultAxisArea.InterlacingVert, "InterlacedBrush", defaultAxisArea.InterlacingVert.InterlacedBrush);
            AddCheckBox(ref expanderContent, defaultAxisArea.InterlacingVert, "Visible", defaultAxisArea.InterlacingVert.Visible);
        }

        /// <summary>
        /// Rows for the bottom X axis. It has direct controls for its scalar members and nested
        /// expanders for Interaction, Labels, Range, Ticks and Title. Of the four axis builders,
        /// this one alone has both ShowEdgeValues and ShowXAxis.
        /// </summary>
        private void CreateEditorXAxis(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.XAxis, "AllowApplyStyle", defaultAxisArea.XAxis.AllowApplyStyle);
            // ArrowStyle lists the values of StiArrowStyle. The same enum type is used for all
            // four axes.
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.XAxis, "ArrowStyle", typeof(StiArrowStyle), defaultAxisArea.XAxis.ArrowStyle);
            AddExpander(ref expanderContent, "Interaction", CreateEditorXAxisInteraction);
            AddExpander(ref expanderContent, "Labels", CreateEditorXAxisLabels);
            AddColorButton(ref expanderContent, defaultAxisArea.XAxis, "LineColor", defaultAxisArea.XAxis.LineColor);
            AddStyleControl(ref expanderContent, defaultAxisArea.XAxis, "LineStyle", defaultAxisArea.XAxis.LineStyle);
            // LineWidth uses the float text box. Range bounds, by contrast, use the double text
            // box.
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.XAxis, "LineWidth", defaultAxisArea.XAxis.LineWidth);
            // Changing the scale type also triggers UpdatePage, through the extra callback
            // argument.
            AddCheckBox(ref expanderContent, defaultAxisArea.XAxis, "LogarithmicScale", defaultAxisArea.XAxis.LogarithmicScale, UpdatePage);
            // The Range expander exists for XAxis, YAxis and YRightAxis. CreateEditorXTopAxis adds
            // no Range expander.
            AddExpander(ref expanderContent, "Range", CreateEditorXAxisRange);
            AddCheckBox(ref expanderContent, defaultAxisArea.XAxis, "ShowEdgeValues", defaultAxisArea.XAxis.ShowEdgeValues);
            // ShowXAxis is offered only on this axis, with StiShowXAxis values.
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.XAxis, "ShowXAxis", typeof(StiShowXAxis), defaultAxisArea.XAxis.ShowXAxis);
            AddCheckBox(ref expanderContent, defaultAxisArea.XAxis, "StartFromZero", defaultAxisArea.XAxis.StartFromZero);
            AddExpander(ref expanderContent, "Ticks", CreateEditorXAxisTicks);
            AddExpander(ref expanderContent, "Title", CreateEditorXAxisTitle);
            // Visibility, like LogarithmicScale, carries UpdatePage, so hiding or showing an axis
            // also requests the report update.
            AddCheckBox(ref expanderContent, defaultAxisArea.XAxis, "Visible", defaultAxisArea.XAxis.Visible, UpdatePage);
        }

        /// <summary>
        /// Two check boxes on the X axis's Interaction object. The same pair is built for every
        /// axis.
        /// </summary>
        private void CreateEditorXAxisInteraction(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.XAxis.Interaction, "RangeScrollEnabled", defaultAxisArea.XAxis.Interaction.RangeScrollEnabled);
            AddCheckBox(ref expanderContent, defaultAxisArea.XAxis.Interaction, "ShowScrollBar", defaultAxisArea.XAxis.Interaction.ShowScrollBar);
        }

        /// <summary>
        /// Label rows for the X axis. The same twelve rows are built for each axis's Labels object,
        /// with identical control types.
        /// </summary>
        private void CreateEditorXAxisLabels(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.XAxis.Labels, "AllowApplyStyle", defaultAxisArea.XAxis.Labels.AllowApplyStyle);
            // Angle, Step and Width are float-typed. Step here is a float, while the Ticks Step
            // uses the int text box.
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.XAxis.Labels, "Angle", defaultAxisArea.XAxis.Labels.Angle);
            AddCheckBox(ref expanderContent, defaultAxisArea.XAxis.Labels, "Antialiasing", defaultAxisArea.XAxis.Labels.Antialiasing);
            AddColorButton(ref expanderContent, defaultAxisArea.XAxis.Labels, "Color", defaultAxisArea.XAxis.Labels.Color);
            AddFontControl(ref expanderContent, defaultAxisArea.XAxis.Labels, "Font", defaultAxisArea.XAxis.Labels.Font);
            // Format, TextAfter and TextBefore are free strings passed straight to their
            // properties. No format check is made in this class.
            AddTextBoxString(ref expanderContent, defaultAxisArea.XAxis.Labels, "Format", defaultAxisArea.XAxis.Labels.Format);
            // Placement and TextAlignment use different enums: StiLabelsPlacement and
            // StiMarkerAlignment.
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.XAxis.Labels, "Placement", typeof(StiLabelsPlacement), defaultAxisArea.XAxis.Labels.Placement);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.XAxis.Labels, "Step", defaultAxisArea.XAxis.Labels.Step);
            AddTextBoxString(ref expanderContent, defaultAxisArea.XAxis.Labels, "TextAfter", defaultAxisArea.XAxis.Labels.TextAfter);
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.XAxis.Labels, "TextAlignment", typeof(StiMarkerAlignment), defaultAxisArea.XAxis.Labels.TextAlignment);
            AddTextBoxString(ref expanderContent, defaultAxisArea.XAxis.Labels, "TextBefore", defaultAxisArea.XAxis.Labels.TextBefore);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.XAxis.Labels, "Width", defaultAxisArea.XAxis.Labels.Width);
        }

        /// <summary>
        /// Range editor. The Auto flag is listed before the explicit bounds, and all three edit the
        /// same Range object.
        /// </summary>
        private void CreateEditorXAxisRange(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.XAxis.Range, "Auto", defaultAxisArea.XAxis.Range.Auto);
            // Minimum and Maximum use the double text box. Nothing here checks that Minimum stays
            // below Maximum.
            AddTextBoxDouble(ref expanderContent, defaultAxisArea.XAxis.Range, "Minimum", defaultAxisArea.XAxis.Range.Minimum);
            AddTextBoxDouble(ref expanderContent, defaultAxisArea.XAxis.Range, "Maximum", defaultAxisArea.XAxis.Range.Maximum);
        }

        /// <summary>
        /// Tick rows for the X axis. The same seven rows are built for every axis.
        /// </summary>
        private void CreateEditorXAxisTicks(StackPanel expanderContent)
        {
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.XAxis.Ticks, "Length", defaultAxisArea.XAxis.Ticks.Length);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.XAxis.Ticks, "LengthUnderLabels", defaultAxisArea.XAxis.Ticks.LengthUnderLabels);
            // MinorCount and Step are int text boxes, while the three lengths are floats.
            AddTextBoxInt(ref expanderContent, defaultAxisArea.XAxis.Ticks, "MinorCount", defaultAxisArea.XAxis.Ticks.MinorCount);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.XAxis.Ticks, "MinorLength", defaultAxisArea.XAxis.Ticks.MinorLength);
            AddCheckBox(ref expanderContent, defaultAxisArea.XAxis.Ticks, "MinorVisible", defaultAxisArea.XAxis.Ticks.MinorVisible);
            AddTextBoxInt(ref expanderContent, defaultAxisArea.XAxis.Ticks, "Step", defaultAxisArea.XAxis.Ticks.Step);
            AddCheckBox(ref expanderContent, defaultAxisArea.XAxis.Ticks, "Visible", defaultAxisArea.XAxis.Ticks.Visible);
        }

        /// <summary>
        /// Axis title rows. Alignment uses System.Drawing's StringAlignment enum, unlike the Sti
        /// enums used elsewhere in this file.
        /// </summary>
        private void CreateEditorXAxisTitle(StackPanel expanderContent)
        {
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.XAxis.Title, "Alignment", typeof(StringAlignment), defaultAxisArea.XAxis.Title.Alignment);
            AddCheckBox(ref expanderContent, defaultAxisArea.XAxis.Title, "AllowApplyStyle", defaultAxisArea.XAxis.Title.AllowApplyStyle);
            AddCheckBox(ref expanderContent, defaultAxisArea.XAxis.Title, "Antialiasing", defaultAxisArea.XAxis.Title.Antialiasing);
            AddColorButton(ref expanderContent, defaultAxisArea.XAxis.Title, "Color", defaultAxisArea.XAxis.Title.Color);
            AddFontControl(ref expanderContent, defaultAxisArea.XAxis.Title, "Font", defaultAxisArea.XAxis.Title.Font);
            // Title text is a plain string row, like the label Format and affix rows.
            AddTextBoxString(ref expanderContent, defaultAxisArea.XAxis.Title, "Text", defaultAxisArea.XAxis.Title.Text);
        }

        /// <summary>
        /// Rows for the top X axis. It matches CreateEditorXAxis except that it has no Range
        /// expander and no ShowXAxis combo box, while ShowEdgeValues is kept.
        /// </summary>
        private void CreateEditorXTopAxis(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.XTopAxis, "AllowApplyStyle", defaultAxisArea.XTopAxis.AllowApplyStyle);
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.XTopAxis, "ArrowStyle", typeof(StiArrowStyle), defaultAxisArea.XTopAxis.ArrowStyle);
            AddExpander(ref expanderContent, "Interaction", CreateEditorXTopAxisInteraction);
            AddExpander(ref expanderContent, "Labels", CreateEditorXTopAxisLabels);
            AddColorButton(ref expanderContent, defaultAxisArea.XTopAxis, "LineColor", defaultAxisArea.XTopAxis.LineColor);
            AddStyleControl(ref expanderContent, defaultAxisArea.XTopAxis, "LineStyle", defaultAxisArea.XTopAxis.LineStyle);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.XTopAxis, "LineWidth", defaultAxisArea.XTopAxis.LineWidth);
            // As on every axis, LogarithmicScale and Visible are the only rows here given
            // UpdatePage.
            AddCheckBox(ref expanderContent, defaultAxisArea.XTopAxis, "LogarithmicScale", defaultAxisArea.XTopAxis.LogarithmicScale, UpdatePage);
            AddCheckBox(ref expanderContent, defaultAxisArea.XTopAxis, "ShowEdgeValues", defaultAxisArea.XTopAxis.ShowEdgeValues);
            AddCheckBox(ref expanderContent, defaultAxisArea.XTopAxis, "StartFromZero", defaultAxisArea.XTopAxis.StartFromZero);
            AddExpander(ref expanderContent, "Ticks", CreateEditorXTopAxisTicks);
            AddExpander(ref expanderContent, "Title", CreateEditorXTopAxisTitle);
            AddCheckBox(ref expanderContent, defaultAxisArea.XTopAxis, "Visible", defaultAxisArea.XTopAxis.Visible, UpdatePage);
        }

        /// <summary>
        /// Interaction rows for the top X axis, the same two check boxes as on the other axes.
        /// </summary>
        private void CreateEditorXTopAxisInteraction(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.XTopAxis.Interaction, "RangeScrollEnabled", defaultAxisArea.XTopAxis.Interaction.RangeScrollEnabled);
            AddCheckBox(ref expanderContent, defaultAxisArea.XTopAxis.Interaction, "ShowScrollBar", defaultAxisArea.XTopAxis.Interaction.ShowScrollBar);
        }

        /// <summary>
        /// Label rows for the top X axis, identical in members and control types to
        /// CreateEditorXAxisLabels.
        /// </summary>
        private void CreateEditorXTopAxisLabels(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.XTopAxis.Labels, "AllowApplyStyle", defaultAxisArea.XTopAxis.Labels.AllowApplyStyle);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.XTopAxis.Labels, "Angle", defaultAxisArea.XTopAxis.Labels.Angle);
            AddCheckBox(ref expanderContent, defaultAxisArea.XTopAxis.Labels, "Antialiasing", defaultAxisArea.XTopAxis.Labels.Antialiasing);
            AddColorButton(ref expanderContent, defaultAxisArea.XTopAxis.Labels, "Color", defaultAxisArea.XTopAxis.Labels.Color);
            AddFontControl(ref expanderContent, defaultAxisArea.XTopAxis.Labels, "Font", defaultAxisArea.XTopAxis.Labels.Font);
            AddTextBoxString(ref expanderContent, defaultAxisArea.XTopAxis.Labels, "Format", defaultAxisArea.XTopAxis.Labels.Format);
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.XTopAxis.Labels, "Placement", typeof(StiLabelsPlacement), defaultAxisArea.XTopAxis.Labels.Placement);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.XTopAxis.Labels, "Step", defaultAxisArea.XTopAxis.Labels.Step);
            AddTextBoxString(ref expanderContent, defaultAxisArea.XTopAxis.Labels, "TextAfter", defaultAxisArea.XTopAxis.Labels.TextAfter);
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.XTopAxis.Labels, "TextAlignment", typeof(StiMarkerAlignment), defaultAxisArea.XTopAxis.Labels.TextAlignment);
            AddTextBoxString(ref expanderContent, defaultAxisArea.XTopAxis.Labels, "TextBefore", defaultAxisArea.XTopAxis.Labels.TextBefore);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.XTopAxis.Labels, "Width", defaultAxisArea.XTopAxis.Labels.Width);
        }

        /// <summary>
        /// Tick rows for the top X axis, with the same int and float split as the bottom axis.
        /// </summary>
        private void CreateEditorXTopAxisTicks(StackPanel expanderContent)
        {
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.XTopAxis.Ticks, "Length", defaultAxisArea.XTopAxis.Ticks.Length);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.XTopAxis.Ticks, "LengthUnderLabels", defaultAxisArea.XTopAxis.Ticks.LengthUnderLabels);
            AddTextBoxInt(ref expanderContent, defaultAxisArea.XTopAxis.Ticks, "MinorCount", defaultAxisArea.XTopAxis.Ticks.MinorCount);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.XTopAxis.Ticks, "MinorLength", defaultAxisArea.XTopAxis.Ticks.MinorLength);
            AddCheckBox(ref expanderContent, defaultAxisArea.XTopAxis.Ticks, "MinorVisible", defaultAxisArea.XTopAxis.Ticks.MinorVisible);
            AddTextBoxInt(ref expanderContent, defaultAxisArea.XTopAxis.Ticks, "Step", defaultAxisArea.XTopAxis.Ticks.Step);
            AddCheckBox(ref expanderContent, defaultAxisArea.XTopAxis.Ticks, "Visible", defaultAxisArea.XTopAxis.Ticks.Visible);
        }

        /// <summary>
        /// Title rows for the top X axis, with StringAlignment for Alignment.
        /// </summary>
        private void CreateEditorXTopAxisTitle(StackPanel expanderContent)
        {
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.XTopAxis.Title, "Alignment", typeof(StringAlignment), defaultAxisArea.XTopAxis.Title.Alignment);
            AddCheckBox(ref expanderContent, defaultAxisArea.XTopAxis.Title, "AllowApplyStyle", defaultAxisArea.XTopAxis.Title.AllowApplyStyle);
            AddCheckBox(ref expanderContent, defaultAxisArea.XTopAxis.Title, "Antialiasing", defaultAxisArea.XTopAxis.Title.Antialiasing);
            AddColorButton(ref expanderContent, defaultAxisArea.XTopAxis.Title, "Color", defaultAxisArea.XTopAxis.Title.Color);
            AddFontControl(ref expanderContent, defaultAxisArea.XTopAxis.Title, "Font", defaultAxisArea.XTopAxis.Title.Font);
            AddTextBoxString(ref expanderContent, defaultAxisArea.XTopAxis.Title, "Text", defaultAxisArea.XTopAxis.Title.Text);
        }

        /// <summary>
        /// Rows for the left Y axis. It has a Range expander and the ShowYAxis combo box, but no
        /// ShowEdgeValues row, which is the difference from the bottom X axis.
        /// </summary>
        private void CreateEditorYAxis(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.YAxis, "AllowApplyStyle", defaultAxisArea.YAxis.AllowApplyStyle);
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.YAxis, "ArrowStyle", typeof(StiArrowStyle), defaultAxisArea.YAxis.ArrowStyle);
            AddExpander(ref expanderContent, "Interaction", CreateEditorYAxisInteraction);
            AddExpander(ref expanderContent, "Labels", CreateEditorYAxisLabels);
            AddColorButton(ref expanderContent, defaultAxisArea.YAxis, "LineColor", defaultAxisArea.YAxis.LineColor);
            AddStyleControl(ref expanderContent, defaultAxisArea.YAxis, "LineStyle", defaultAxisArea.YAxis.LineStyle);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.YAxis, "LineWidth", defaultAxisArea.YAxis.LineWidth);
            // LogarithmicScale here also passes UpdatePage, as on the X axes.
            AddCheckBox(ref expanderContent, defaultAxisArea.YAxis, "LogarithmicScale", defaultAxisArea.YAxis.LogarithmicScale, UpdatePage);
            AddExpander(ref expanderContent, "Range", CreateEditorYAxisRange);
            // ShowYAxis lists StiShowYAxis values and appears only on this axis.
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.YAxis, "ShowYAxis", typeof(StiShowYAxis), defaultAxisArea.YAxis.ShowYAxis);
            AddCheckBox(ref expanderContent, defaultAxisArea.YAxis, "StartFromZero", defaultAxisArea.YAxis.StartFromZero);
            AddExpander(ref expanderContent, "Ticks", CreateEditorYAxisTicks);
            AddExpander(ref expanderContent, "Title", CreateEditorYAxisTitle);
            // Visible also triggers UpdatePage for this axis.
            AddCheckBox(ref expanderContent, defaultAxisArea.YAxis, "Visible", defaultAxisArea.YAxis.Visible, UpdatePage);
        }

        /// <summary>
        /// Interaction rows for the Y axis, the same two check boxes as on the other axes.
        /// </summary>
        private void CreateEditorYAxisInteraction(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.YAxis.Interaction, "RangeScrollEnabled", defaultAxisArea.YAxis.Interaction.RangeScrollEnabled);
            AddCheckBox(ref expanderContent, defaultAxisArea.YAxis.Interaction, "ShowScrollBar", defaultAxisArea.YAxis.Interaction.ShowScrollBar);
        }

        /// <summary>
        /// Label rows for the Y axis, the same twelve rows and control types as on the other axes.
        /// </summary>
        private void CreateEditorYAxisLabels(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.YAxis.Labels, "AllowApplyStyle", defaultAxisArea.YAxis.Labels.AllowApplyStyle);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.YAxis.Labels, "Angle", defaultAxisArea.YAxis.Labels.Angle);
            AddCheckBox(ref expanderContent, defaultAxisArea.YAxis.Labels, "Antialiasing", defaultAxisArea.YAxis.Labels.Antialiasing);
            AddColorButton(ref expanderContent, defaultAxisArea.YAxis.Labels, "Color", defaultAxisArea.YAxis.Labels.Color);
            AddFontControl(ref expanderContent, defaultAxisArea.YAxis.Labels, "Font", defaultAxisArea.YAxis.Labels.Font);
            AddTextBoxString(ref expanderContent, defaultAxisArea.YAxis.Labels, "Format", defaultAxisArea.YAxis.Labels.Format);
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.YAxis.Labels, "Placement", typeof(StiLabelsPlacement), defaultAxisArea.YAxis.Labels.Placement);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.YAxis.Labels, "Step", defaultAxisArea.YAxis.Labels.Step);
            AddTextBoxString(ref expanderContent, defaultAxisArea.YAxis.Labels, "TextAfter", defaultAxisArea.YAxis.Labels.TextAfter);
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.YAxis.Labels, "TextAlignment", typeof(StiMarkerAlignment), defaultAxisArea.YAxis.Labels.TextAlignment);
            AddTextBoxString(ref expanderContent, defaultAxisArea.YAxis.Labels, "TextBefore", defaultAxisArea.YAxis.Labels.TextBefore);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.YAxis.Labels, "Width", defaultAxisArea.YAxis.Labels.Width);
        }

        /// <summary>
        /// Range rows for the Y axis: Auto, then double-typed Minimum and Maximum.
        /// </summary>
        private void CreateEditorYAxisRange(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.YAxis.Range, "Auto", defaultAxisArea.YAxis.Range.Auto);
            AddTextBoxDouble(ref expanderContent, defaultAxisArea.YAxis.Range, "Minimum", defaultAxisArea.YAxis.Range.Minimum);
            AddTextBoxDouble(ref expanderContent, defaultAxisArea.YAxis.Range, "Maximum", defaultAxisArea.YAxis.Range.Maximum);
        }

        /// <summary>
        /// Tick rows for the Y axis, the same seven rows as on the other axes.
        /// </summary>
        private void CreateEditorYAxisTicks(StackPanel expanderContent)
        {
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.YAxis.Ticks, "Length", defaultAxisArea.YAxis.Ticks.Length);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.YAxis.Ticks, "LengthUnderLabels", defaultAxisArea.YAxis.Ticks.LengthUnderLabels);
            AddTextBoxInt(ref expanderContent, defaultAxisArea.YAxis.Ticks, "MinorCount", defaultAxisArea.YAxis.Ticks.MinorCount);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.YAxis.Ticks, "MinorLength", defaultAxisArea.YAxis.Ticks.MinorLength);
            AddCheckBox(ref expanderContent, defaultAxisArea.YAxis.Ticks, "MinorVisible", defaultAxisArea.YAxis.Ticks.MinorVisible);
            AddTextBoxInt(ref expanderContent, defaultAxisArea.YAxis.Ticks, "Step", defaultAxisArea.YAxis.Ticks.Step);
            AddCheckBox(ref expanderContent, defaultAxisArea.YAxis.Ticks, "Visible", defaultAxisArea.YAxis.Ticks.Visible);
        }

        /// <summary>
        /// Title rows for the Y axis, the same six rows as on the other axes.
        /// </summary>
        private void CreateEditorYAxisTitle(StackPanel expanderContent)
        {
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.YAxis.Title, "Alignment", typeof(StringAlignment), defaultAxisArea.YAxis.Title.Alignment);
            AddCheckBox(ref expanderContent, defaultAxisArea.YAxis.Title, "AllowApplyStyle", defaultAxisArea.YAxis.Title.AllowApplyStyle);
            AddCheckBox(ref expanderContent, defaultAxisArea.YAxis.Title, "Antialiasing", defaultAxisArea.YAxis.Title.Antialiasing);
            AddColorButton(ref expanderContent, defaultAxisArea.YAxis.Title, "Color", defaultAxisArea.YAxis.Title.Color);
            AddFontControl(ref expanderContent, defaultAxisArea.YAxis.Title, "Font", defaultAxisArea.YAxis.Title.Font);
            AddTextBoxString(ref expanderContent, defaultAxisArea.YAxis.Title, "Text", defaultAxisArea.YAxis.Title.Text);
        }

        /// <summary>
        /// Rows for the right Y axis, shown under the "YRightAxis" expander. It has a Range
        /// expander but neither ShowEdgeValues nor a Show*Axis combo box.
        /// </summary>
        private void CreateEditorYRightAxisAxis(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.YRightAxis, "AllowApplyStyle", defaultAxisArea.YRightAxis.AllowApplyStyle);
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.YRightAxis, "ArrowStyle", typeof(StiArrowStyle), defaultAxisArea.YRightAxis.ArrowStyle);
            AddExpander(ref expanderContent, "Interaction", CreateEditorYRightAxisInteraction);
            AddExpander(ref expanderContent, "Labels", CreateEditorYRightAxisLabels);
            AddColorButton(ref expanderContent, defaultAxisArea.YRightAxis, "LineColor", defaultAxisArea.YRightAxis.LineColor);
            AddStyleControl(ref expanderContent, defaultAxisArea.YRightAxis, "LineStyle", defaultAxisArea.YRightAxis.LineStyle);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.YRightAxis, "LineWidth", defaultAxisArea.YRightAxis.LineWidth);
            // LogarithmicScale and Visible here also carry UpdatePage.
            AddCheckBox(ref expanderContent, defaultAxisArea.YRightAxis, "LogarithmicScale", defaultAxisArea.YRightAxis.LogarithmicScale, UpdatePage);
            AddExpander(ref expanderContent, "Range", CreateEditorYRightAxisRange);
            AddCheckBox(ref expanderContent, defaultAxisArea.YRightAxis, "StartFromZero", defaultAxisArea.YRightAxis.StartFromZero);
            AddExpander(ref expanderContent, "Ticks", CreateEditorYRightAxisTicks);
            AddExpander(ref expanderContent, "Title", CreateEditorYRightAxisTitle);
            AddCheckBox(ref expanderContent, defaultAxisArea.YRightAxis, "Visible", defaultAxisArea.YRightAxis.Visible, UpdatePage);
        }

        /// <summary>
        /// Interaction rows for the right Y axis.
        /// </summary>
        private void CreateEditorYRightAxisInteraction(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.YRightAxis.Interaction, "RangeScrollEnabled", defaultAxisArea.YRightAxis.Interaction.RangeScrollEnabled);
            AddCheckBox(ref expanderContent, defaultAxisArea.YRightAxis.Interaction, "ShowScrollBar", defaultAxisArea.YRightAxis.Interaction.ShowScrollBar);
        }

        /// <summary>
        /// Label rows for the right Y axis, identical to the other axes' label builders.
        /// </summary>
        private void CreateEditorYRightAxisLabels(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.YRightAxis.Labels, "AllowApplyStyle", defaultAxisArea.YRightAxis.Labels.AllowApplyStyle);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.YRightAxis.Labels, "Angle", defaultAxisArea.YRightAxis.Labels.Angle);
            AddCheckBox(ref expanderContent, defaultAxisArea.YRightAxis.Labels, "Antialiasing", defaultAxisArea.YRightAxis.Labels.Antialiasing);
            AddColorButton(ref expanderContent, defaultAxisArea.YRightAxis.Labels, "Color", defaultAxisArea.YRightAxis.Labels.Color);
            AddFontControl(ref expanderContent, defaultAxisArea.YRightAxis.Labels, "Font", defaultAxisArea.YRightAxis.Labels.Font);
            AddTextBoxString(ref expanderContent, defaultAxisArea.YRightAxis.Labels, "Format", defaultAxisArea.YRightAxis.Labels.Format);
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.YRightAxis.Labels, "Placement", typeof(StiLabelsPlacement), defaultAxisArea.YRightAxis.Labels.Placement);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.YRightAxis.Labels, "Step", defaultAxisArea.YRightAxis.Labels.Step);
            AddTextBoxString(ref expanderContent, defaultAxisArea.YRightAxis.Labels, "TextAfter", defaultAxisArea.YRightAxis.Labels.TextAfter);
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.YRightAxis.Labels, "TextAlignment", typeof(StiMarkerAlignment), defaultAxisArea.YRightAxis.Labels.TextAlignment);
            AddTextBoxString(ref expanderContent, defaultAxisArea.YRightAxis.Labels, "TextBefore", defaultAxisArea.YRightAxis.Labels.TextBefore);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.YRightAxis.Labels, "Width", defaultAxisArea.YRightAxis.Labels.Width);
        }

        /// <summary>
        /// Range rows for the right Y axis, with the same double-typed bounds.
        /// </summary>
        private void CreateEditorYRightAxisRange(StackPanel expanderContent)
        {
            AddCheckBox(ref expanderContent, defaultAxisArea.YRightAxis.Range, "Auto", defaultAxisArea.YRightAxis.Range.Auto);
            AddTextBoxDouble(ref expanderContent, defaultAxisArea.YRightAxis.Range, "Minimum", defaultAxisArea.YRightAxis.Range.Minimum);
            AddTextBoxDouble(ref expanderContent, defaultAxisArea.YRightAxis.Range, "Maximum", defaultAxisArea.YRightAxis.Range.Maximum);
        }

        /// <summary>
        /// Tick rows for the right Y axis.
        /// </summary>
        private void CreateEditorYRightAxisTicks(StackPanel expanderContent)
        {
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.YRightAxis.Ticks, "Length", defaultAxisArea.YRightAxis.Ticks.Length);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.YRightAxis.Ticks, "LengthUnderLabels", defaultAxisArea.YRightAxis.Ticks.LengthUnderLabels);
            AddTextBoxInt(ref expanderContent, defaultAxisArea.YRightAxis.Ticks, "MinorCount", defaultAxisArea.YRightAxis.Ticks.MinorCount);
            AddTextBoxFloat(ref expanderContent, defaultAxisArea.YRightAxis.Ticks, "MinorLength", defaultAxisArea.YRightAxis.Ticks.MinorLength);
            AddCheckBox(ref expanderContent, defaultAxisArea.YRightAxis.Ticks, "MinorVisible", defaultAxisArea.YRightAxis.Ticks.MinorVisible);
            AddTextBoxInt(ref expanderContent, defaultAxisArea.YRightAxis.Ticks, "Step", defaultAxisArea.YRightAxis.Ticks.Step);
            AddCheckBox(ref expanderContent, defaultAxisArea.YRightAxis.Ticks, "Visible", defaultAxisArea.YRightAxis.Ticks.Visible);
        }

        /// <summary>
        /// Title rows for the right Y axis.
        /// </summary>
        private void CreateEditorYRightAxisTitle(StackPanel expanderContent)
        {
            AddComboBoxEnum(ref expanderContent, defaultAxisArea.YRightAxis.Title, "Alignment", typeof(StringAlignment), defaultAxisArea.YRightAxis.Title.Alignment);
            AddCheckBox(ref expanderContent, defaultAxisArea.YRightAxis.Title, "AllowApplyStyle", defaultAxisArea.YRightAxis.Title.AllowApplyStyle);
            AddCheckBox(ref expanderContent, defaultAxisArea.YRightAxis.Title, "Antialiasing", defaultAxisArea.YRightAxis.Title.Antialiasing);
            AddColorButton(ref expanderContent, defaultAxisArea.YRightAxis.Title, "Color", defaultAxisArea.YRightAxis.Title.Color);
            AddFontControl(ref expanderContent, defaultAxisArea.YRightAxis.Title, "Font", defaultAxisArea.YRightAxis.Title.Font);
            AddTextBoxString(ref expanderContent, defaultAxisArea.YRightAxis.Title, "Text", defaultAxisArea.YRightAxis.Title.Text);
        }
        #endregion
        
        #region Init
        /// <summary>
        /// Sets up the row's shell: it picks which area field to fill and installs an empty
        /// expander. Building the rows is left to the first expand.
        /// </summary>
        private void Initialize()
        {
            // Stretching lets the expander and its nested rows take the full width of the grid
            // column.
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;

            // Only the first selected object is read, and it is cast straight to StiChart. Other
            // entries in objs do not affect which editor is chosen.
            var area = ((StiChart)objs[0]).Area;
            // A StiAxisArea goes to defaultAxisArea. Any other area is stored with an as-cast, so
            // the pie field holds null if the area is not a StiArea.
            if (area is StiAxisArea)
                this.defaultAxisArea = area as StiAxisArea;
            else
                this.defaultPieArea = area as StiArea;

            // The expander starts empty. Its content is filled later by expander_ExpandedChanged.
            PropertyGridExpander expander = new PropertyGridExpander();
            // Margin is left 0 and 2 on the top, right and bottom, keeping the row flush with the
            // grid's left edge.
            expander.Margin = new Thickness(0, 2, 2, 2);
            // The header text is the localized form of the name held by the base class, which the
            // constructor set to "Area".
            expander.Header = StiPropertyGridHelper.GetLocalizeProperty(this.propertyName);
            // This subscription is removed by the handler itself on its first call, so the build
            // path runs once.
            expander.ExpandedChanged += expander_ExpandedChanged;
            // The expander becomes the whole visible content of this property row.
            this.Content = expander;
        }
        #endregion
        
        /// <summary>
        /// Builds the Area property row for the given grid and selected objects. The base
        /// constructor runs first, so propertyName and objs are already set when Initialize reads
        /// them.
        /// </summary>
        public StiAreaProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Area", false, true, false)
        {
            // Initialize has to run after the base constructor, because it reads objs[0] and
            // this.propertyName.
            this.Initialize();
        }
    }
}
