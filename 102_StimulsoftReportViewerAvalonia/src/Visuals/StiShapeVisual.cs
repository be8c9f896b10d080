/*
 * Builds the Avalonia visual for a report shape. After sizing itself from the component, it passes
 * the component to a drawing class chosen by shape type, then overlays the component's text as a
 * TextBlock. Nothing is drawn when the sized area is under one unit wide or high. The label's
 * horizontal placement is set when it is created. Its vertical offset depends on the label's
 * measured height, so a LayoutUpdated handler corrects it once after the first layout pass.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Layout;
using Avalonia.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes;
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals;

internal sealed class StiShapeVisual : StiComponentVisual
{
    /// <summary>
    /// Set in the constructor before any drawing call. DrawShapeType, DrawText and the layout
    /// handler all read the shape type, text, font and alignment from it.
    /// </summary>
    private StiShape comp;

    #region Methods
    /// <summary>
    /// Picks the drawing class by comparing comp.ShapeType.GetType() for exact equality. A subclass
    /// of a listed type matches no branch, and an unlisted type draws no geometry, though the text
    /// is still added afterwards.
    /// </summary>
    private void DrawShapeType()
    {
        var shapeType = comp.ShapeType.GetType();

        if (shapeType == typeof(StiArrowShapeType))
            new StiArrowShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiBentArrowShapeType))
            new StiBentArrowShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiChevronShapeType))
            new StiChevronShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiComplexArrowShapeType))
            new StiComplexArrowShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiDiagonalDownLineShapeType))
            new StiDiagonalDownLineShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiDiagonalUpLineShapeType))
            new StiDiagonalUpLineShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiDivisionShapeType))
            new StiDivisionShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiEqualShapeType))
            new StiEqualShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiFlowchartCardShapeType))
            new StiFlowchartCardShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiFlowchartCollateShapeType))
            new StiFlowchartCollateShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiFlowchartDecisionShapeType))
            new StiFlowchartDecisionShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiFlowchartManualInputShapeType))
            new StiFlowchartManualInputShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiFlowchartOffPageConnectorShapeType))
            new StiFlowchartOffPageConnectorShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiFlowchartPreparationShapeType))
            new StiFlowchartPreparationShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiFlowchartSortShapeType))
            new StiFlowchartSortShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiFrameShapeType))
            new StiFrameShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiHorizontalLineShapeType))
            new StiHorizontalLineShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiLeftAndRightLineShapeType))
            new StiLeftAndRightLineShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiMinusShapeType))
            new StiMinusShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiMultiplyShapeType))
            new StiMultiplyShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiOctagonShapeType))
            new StiOctagonShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiOvalShapeType))
            new StiOvalShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiParallelogramShapeType))
            new StiParallelogramShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiPlusShapeType))
            new StiPlusShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiRectangleShapeType))
            new StiRectangleShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiRegularPentagonShapeType))
            new StiRegularPentagonShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiRoundedRectangleShapeType))
            new StiRoundedRectangleShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiSnipDiagonalSideCornerRectangleShapeType))
            new StiSnipDiagonalSideCornerRectangleShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiSnipSameSideCornerRectangleShapeType))
            new StiSnipSameSideCornerRectangleShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiTopAndBottomLineShapeType))
            new StiTopAndBottomLineShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiTrapezoidShapeType))
            new StiTrapezoidShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiTriangleShapeType))
            new StiTriangleShapeTypeDrawing().Draw(this, comp);

        else if (shapeType == typeof(StiVerticalLineShapeType))
            new StiVerticalLineShapeTypeDrawing().Draw(this, comp);
    }

    /// <summary>
    /// Adds the label after the geometry, so as a later child it sits above the shape. Null or
    /// empty text adds nothing.
    /// </summary>
    private void DrawText()
    {
        if (rectComp.Width < 1 ||
            string.IsNullOrEmpty(comp.Text?.Value))
            return;

        // The width is fixed to the component rectangle so TextAlignment centres or right-aligns
        // within the shape. The initial translate puts the label at the top-left corner, which the
        // layout handler replaces for centre and bottom alignment.
        var label = new TextBlock
        {
            Width = rectComp.Width,
            Foreground = comp.ForeColor.ToBrush(),
            RenderTransform = new TranslateTransform(rectComp.X, rectComp.Y),
            Text = comp.Text.Value
        };
        // The handler needs label.Bounds.Height, which is only known after layout.
        label.LayoutUpdated += Label_LayoutUpdated;
        // Report font sizes are in points; multiplying by 4/3 gives units of 1/96 inch, so 12 pt
        // becomes 16.
        label.FontSize = comp.Font.Size * (4 / 3f);
        label.FontFamily = new FontFamily(comp.Font.Name);
        if (comp.Font.Bold) label.FontWeight = FontWeight.Bold;
        if (comp.Font.Italic) label.FontStyle = FontStyle.Italic;
        if (comp.Font.Underline) label.AddTextDecorations(TextDecorations.Underline);
        // Only Left, Center and Right are mapped; any other value keeps the TextBlock's default
        // alignment.
        switch (comp.HorAlignment)
        {
            case StiTextHorAlignment.Left: label.TextAlignment = TextAlignment.Left; break;
            case StiTextHorAlignment.Center: label.TextAlignment = TextAlignment.Center; break;
            case StiTextHorAlignment.Right: label.TextAlignment = TextAlignment.Right; break;
        }

        Children.Add(label);
    }
    #endregion

    #region Handlers
    /// <summary>
    /// Center example: rect Y 10, height 100, label height 20 gives 10 + (100 - 20) / 2 = 50.
    /// Bottom gives 10 + 100 - 20 = 90. A label taller than the rectangle gets a negative
    /// correction and rises above the top edge.
    /// </summary>
    private void Label_LayoutUpdated(object sender, EventArgs e)
    {
        if (sender is not TextBlock label)
            return;
        // Unsubscribing first makes this a one-time adjustment, so later layout passes do not
        // recompute the offset.
        label.LayoutUpdated -= Label_LayoutUpdated;

        // Any other alignment value keeps the top-left placement set in DrawText.
        switch (comp.VertAlignment)
        {
            case StiVertAlignment.Top:
                label.RenderTransform = new TranslateTransform(rectComp.X, rectComp.Y);
                break;
            case StiVertAlignment.Center:
                label.RenderTransform = new TranslateTransform(rectComp.X, rectComp.Y + ((rectComp.Height - label.Bounds.Height) / 2.0));
                break;
            case StiVertAlignment.Bottom:
                label.RenderTransform = new TranslateTransform(rectComp.X, rectComp.Y + rectComp.Height - label.Bounds.Height);
                break;
        }
    }
    #endregion

    public StiShapeVisual(StiPageVisual pageVisual, StiShape comp) : base(pageVisual, comp)
    {
        this.comp = comp;
        InitSize(comp, StiMargins.Empty);
        IsHitTestVisible = false;

        // A rectangle under one unit in either dimension gets no children at all, neither shape
        // nor text.
        if (rectComp.Width < 1 || rectComp.Height < 1)
            return;

        DrawShapeType();
        DrawText();
    }
}
