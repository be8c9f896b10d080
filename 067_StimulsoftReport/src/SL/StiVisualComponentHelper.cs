/*
 * Provides static helpers for building WPF visuals of report components: dash patterns for lines,
 * drop shadows from a border's shadow settings, rounded paint rectangles for bands and other
 * components, and a factory that maps a component's ComponentId to a visual panel class. The
 * rectangle helpers round the component's paint rectangle through StiMathHelper before adding any
 * header size. The factory creates a new panel on each call and returns null for identifiers it
 * does not list.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL.Helpers;
using Stimulsoft.Report.SL.VisualComponents.Designer;
using Effect = System.Windows.Media.Effects.Effect;
using DropShadowEffect = System.Windows.Media.Effects.DropShadowEffect;
using DoubleCollection = System.Windows.Media.DoubleCollection;
using Panel = System.Windows.Controls.Panel;
using Line = System.Windows.Shapes.Line;

namespace Stimulsoft.Report.SL
{
    public sealed class StiVisualComponentHelper
    {
        #region Methods.Static

        /// <summary>
        /// Applies the same dash patterns as GetBorderStyle in StiVisualComponentBorderHelper, but
        /// sets them directly on a Line. Styles not listed, such as Solid, leave StrokeDashArray as
        /// it was, so a reused Line keeps any earlier pattern.
        /// </summary>
        public static void SetLineStyle(StiPenStyle style, Line line)
        {
            switch (style)
            {
                case StiPenStyle.Dash:

                    DoubleCollection dash = new DoubleCollection();
                    dash.Add(3);
                    dash.Add(3);
                    line.StrokeDashArray = dash;
                    break;

                case StiPenStyle.DashDot:

                    DoubleCollection dashDot = new DoubleCollection();
                    dashDot.Add(3);
                    dashDot.Add(1);
                    dashDot.Add(1);
                    dashDot.Add(1);
                    line.StrokeDashArray = dashDot;
                    break;

                case StiPenStyle.DashDotDot:

                    DoubleCollection dashDotDot = new DoubleCollection();
                    dashDotDot.Add(3);
                    dashDotDot.Add(1);
                    dashDotDot.Add(1);
                    dashDotDot.Add(1);
                    dashDotDot.Add(1);
                    dashDotDot.Add(1);
                    line.StrokeDashArray = dashDotDot;
                    break;

                case StiPenStyle.Dot:

                    DoubleCollection dot = new DoubleCollection();
                    dot.Add(1);
                    dot.Add(1);
                    line.StrokeDashArray = dot;
                    break;
            }
        }

        /// <summary>
        /// Either installs a new DropShadowEffect or clears Effect, so calling again after
        /// DropShadow is turned off removes a shadow set earlier.
        /// </summary>
        public static void SetShadow(StiBorder border, UIElement element)
        {
            if (border.DropShadow)
            {
                DropShadowEffect effect = new DropShadowEffect();

                // The blur is fixed at 1. The depth comes from ShadowSize and the color from
                // ShadowBrush through StiBrush.ToColor.
                effect.BlurRadius = 1;

                effect.ShadowDepth = border.ShadowSize;
                effect.Color = StiBrush.ToColor(border.ShadowBrush);

                element.Effect = effect;
            }
            else
            {
                element.Effect = null;                
            }
        }

        /// <summary>
        /// Grows the rounded rectangle upward by headerSize while keeping the bottom edge where it
        /// was. Example: Y 100 and Height 50 with a header of 20 give Y 80 and Height 70.
        /// </summary>
        internal static RectangleD GetBandPaintRectangle(StiBand comp, double headerSize)
        {
            var rect = StiMathHelper.Round(comp.GetPaintRectangle());
            rect.Y -= headerSize;
            rect.Height += headerSize;
            return rect;
        }

        /// <summary>
        /// Cross bands keep Y and grow only Height, so the extra space is added at the bottom.
        /// Example: Y 100 and Height 50 with a header of 20 give Y 100 and Height 70.
        /// </summary>
        internal static RectangleD GetCrossBandPaintRectangle(StiBand comp, double headerSize)
        {
            var rect = StiMathHelper.Round(comp.GetPaintRectangle());
            rect.Height += headerSize;
            return rect;
        }

        internal static RectangleD GetPaintRectangle(StiComponent comp)
        {
            return StiMathHelper.Round(comp.GetPaintRectangle());
        }
        
        /// <summary>
        /// Maps the component's ComponentId to a new visual panel, with several ids sharing one
        /// visual class. StiTable uses the band visual, StiTableCell uses the text visual, and
        /// StiClone uses the same container visual as StiContainer and StiPanel. Any id not listed
        /// returns null, so callers must check the result.
        /// </summary>
        public static Panel GetVisualComponent(StiComponent comp)
        {
            switch (comp.ComponentId)
            {
                case StiComponentId.StiBarCode:
                    return new StiBarCodeVisual(comp);
                
                case StiComponentId.StiChart:
                    return new StiChartVisual(comp);
                
                case StiComponentId.StiCheckBox:
                    return new StiCheckBoxVisual(comp);

                case StiComponentId.StiReportTitleBand:
                case StiComponentId.StiReportSummaryBand:
                case StiComponentId.StiPageHeaderBand:
                case StiComponentId.StiPageFooterBand:
                case StiComponentId.StiColumnHeaderBand:
                case StiComponentId.StiColumnFooterBand:
                case StiComponentId.StiGroupHeaderBand:
                case StiComponentId.StiGroupFooterBand:
                case StiComponentId.StiHeaderBand:
                case StiComponentId.StiFooterBand:
                case StiComponentId.StiDataBand:
                case StiComponentId.StiChildBand:
                case StiComponentId.StiEmptyBand:
                case StiComponentId.StiTable:
                case StiComponentId.StiOverlayBand:
                case StiComponentId.StiHierarchicalBand:
                    return new StiBandVisual(comp);
                
                case StiComponentId.StiCrossDataBand:
                case StiComponentId.StiCrossGroupHeaderBand:
                case StiComponentId.StiCrossGroupFooterBand:
                case StiComponentId.StiCrossFooterBand:
                case StiComponentId.StiCrossHeaderBand:
                    return new StiCrossBandVisual(comp);
                
                
                case StiComponentId.StiContainer:
                case StiComponentId.StiPanel:
                    return new StiContainerVisual(comp);
                
                case StiComponentId.StiSubReport:
                    return new StiSubReportVisual(comp);

                case StiComponentId.StiHorizontalLinePrimitive:
                    return new StiHorizontalLinePrimitiveVisual(comp);
                
                case StiComponentId.StiImage:
                    return new StiImageVisual(comp);
                
                case StiComponentId.StiVerticalLinePrimitive:
                    return new StiVerticalLinePrimitiveVisual(comp);
                
                case StiComponentId.StiRichText:
                    return new StiRichTextVisual(comp);
                
                case StiComponentId.StiRoundedRectanglePrimitive:
                    return new StiRoundedRectanglePrimitiveVisual(comp);
                
                case StiComponentId.StiRectanglePrimitive:
                    return new StiRectanglePrimitiveVisual(comp);
                
                case StiComponentId.StiShape:
                    return new StiShapeVisual(comp);
                
                case StiComponentId.StiTableCell:
                case StiComponentId.StiText:
                    return new StiTextVisual(comp);
                
                case StiComponentId.StiTextInCells:
                    return new StiTextInCellsVisual(comp);
                
                case StiComponentId.StiZipCode:
                    return new StiZipCodeVisual(comp);
                
                case StiComponentId.StiClone:
                    return new StiContainerVisual(comp);
            }
            return null;
        }

        #endregion
    }
}
