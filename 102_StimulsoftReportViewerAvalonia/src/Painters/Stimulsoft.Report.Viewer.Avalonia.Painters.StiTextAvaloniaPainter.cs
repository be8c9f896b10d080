/*
 * Paints and measures report text components with Avalonia. Measure sends text with HTML tags to
 * the typographic renderer. Other text is turned into a StiTextInfo through the
 * GetTextInfoFromText overloads and sized by StiTextHelper.MeasureText. Non-text components and
 * negative widths go to the base painter instead.
 */
using System.Drawing;
using System.Resources;
using Avalonia;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Painters.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Painters
{
    public class StiTextAvaloniaPainter : StiComponentAvaloniaPainter
    {
        #region Methods
        internal static StiTextInfo GetTextInfoFromText(StiText textComp, Rect rect)
        {
            var data = textComp.GetTextForPaint();

            // With design-time quick info shown in place of content, the quick-info string is
            // measured instead of the real text.
            if (textComp.IsDesigning && !textComp.Report.Info.QuickInfoOverlay && textComp.Report.Info.QuickInfoType != StiQuickInfoType.None)
                data = textComp.GetQuickInfo();

            return GetTextInfoFromText(textComp, rect, data);
        }

        internal static StiTextInfo GetTextInfoFromText(StiText textComp, Rect rect, string text)
        {
            var textInfo = new StiTextInfo
            {
                Text = text,
                Brush = StiBrushHelper.ToBrush(textComp.TextBrush, false),
                Rect = rect,
                Font = textComp.Font,
                Angle = textComp.TextOptions.Angle,
                HorizontalAlignment = StiTextHelper.GetHorAlignment(textComp.HorAlignment),
                VerticalAlignment = StiTextHelper.GetVertAlignment(textComp.VertAlignment),
                TextTrimming = StiTextHelper.GetTextTrimming(textComp.TextOptions.Trimming),
                TextWrapping = textComp.WordWrap ? global::Avalonia.Media.TextWrapping.Wrap : global::Avalonia.Media.TextWrapping.NoWrap,
                LineSpacing = textComp.LineSpacing,
                LineLimit = textComp.TextOptions.LineLimit
            };

            // Kept only when a font exists. It drives the italic width correction and the
            // measuring reserve in StiTextHelper.
            if (textComp.Font != null)
                textInfo.FontSizeInPoints = textComp.Font.Size;

            return textInfo;
        }

        public override SizeD Measure(double width, StiComponent comp)
        {
            var textComp = comp as StiText;
            if (textComp != null)
            {
                // A negative available width is not laid out here. The base painter handles it.
                if (width < 0) return base.Measure(width, comp);

                // Text using HTML tags is measured by the typographic renderer, which handles the
                // markup rather than the plain FormattedText path.
                if (textComp.CheckAllowHtmlTags())
                    return StiTypographicTextRender.MeasureString(width, textComp.Font, comp as StiText);

                // The height is unbounded, so the text wraps only at the given width. For example,
                // width 100 with word wrap lets lines break at 100 while the height grows to fit.
                var textInfo = GetTextInfoFromText(textComp, new global::Avalonia.Rect(0, 0, width, double.MaxValue));

                if (textInfo != null)
                {
                    // The result includes rotation and font-size padding. For example, 10pt
                    // horizontal text adds 4 to the width and 1 to the height.
                    var sizeAv = StiTextHelper.MeasureText(textInfo);
                    return new SizeD(sizeAv.Width, sizeAv.Height);
                }
            }

            return base.Measure(width, comp);
        }
        #endregion
    }
}
