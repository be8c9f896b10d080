/*
 * Measures table cell text with Avalonia layout. A StiTextInfo is built from the cell's font,
 * brush, rotation, alignment, trimming, wrapping and line settings, and StiTextHelper.MeasureText
 * then returns the rotated size. The two GetTextInfoFromText overloads match the ones in
 * StiTextAvaloniaPainter: the first chooses the text to show, and the second copies the
 * component's settings.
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
using Stimulsoft.Report.Components.Table;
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
    public class StiTableCellTextAvaloniaPainter : StiComponentAvaloniaPainter
    {
        #region Methods
        internal static StiTextInfo GetTextInfoFromText(StiText textComp, Rect rect)
        {
            var data = textComp.GetTextForPaint();

            // In design mode, with quick info enabled and not drawn as an overlay, the quick-info
            // text replaces the cell's real content. Sizing then follows what the designer
            // displays.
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

            // Without a Font, FontSizeInPoints keeps whatever StiTextInfo holds by default, and
            // the reserve padding in MeasureText scales from that value.
            if (textComp.Font != null)
                textInfo.FontSizeInPoints = textComp.Font.Size;

            return textInfo;
        }

        public override SizeD Measure(double width, StiComponent comp)
        {
            // The layout rectangle's width is the available width and its height is
            // double.MaxValue, so wrapping is limited only horizontally. The component is passed
            // through as a StiTableCell.
            var textInfo = GetTextInfoFromText(comp as Stimulsoft.Report.Components.Table.StiTableCell, new global::Avalonia.Rect(0, 0, width, double.MaxValue));

            if (textInfo != null)
            {
                // The Avalonia size is copied into SizeD, the type the report engine expects from
                // Measure.
                var sizeAv = StiTextHelper.MeasureText(textInfo);
                return new SizeD(sizeAv.Width, sizeAv.Height);
            }

            return base.Measure(width, comp);
        }
        #endregion
    }
}
