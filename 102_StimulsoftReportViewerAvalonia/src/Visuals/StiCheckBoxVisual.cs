/*
 * Draws a report check box as one glyph from a symbol font, centred in the component area, with
 * pointer hit-testing turned off. DrawCheck decides from the component's value whether to draw the
 * checked style, the unchecked style or nothing. DrawCheckStyle maps the chosen style to a
 * character and font name and adds a centred TextBlock. UpdateAfterEditable removes the current
 * glyph and repeats this, so the mark can be refreshed after the value changes.
 */
using Avalonia.Controls;
using Avalonia.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using CheckStyle = Stimulsoft.Report.Components.StiCheckStyle;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    internal sealed class StiCheckBoxVisual : StiComponentVisual
    {
        #region Fields
        private StiCheckBox comp;
        private TextBlock textBlock;
        #endregion

        #region Methods
        private void DrawCheck()
        {
            // While designing outside the page designer, the value is not evaluated and the
            // checked style is always shown.
            bool check = true;
            bool uncheck = false;

            if (!comp.IsDesigning || comp.Report.IsPageDesigner)
            {
                check = comp.IsChecked();
                uncheck = comp.IsUnchecked();
            }

            // Draws nothing when the value is neither checked nor unchecked. If both report true,
            // the checked style wins.
            if (check | uncheck)
            {
                CheckStyle checkStyle = check ? comp.CheckStyleForTrue : comp.CheckStyleForFalse;

                DrawCheckStyle(checkStyle);
            }
        }

        private void DrawCheckStyle(CheckStyle checkStyle)
        {
            if (checkStyle == CheckStyle.None) return;

            char chr = ' ';
            string fontName = null;

            // Any style not listed here leaves chr as a space and fontName as null.
            switch (checkStyle)
            {
                case CheckStyle.Cross:
                    chr = (char)0xFB;
                    fontName = "Wingdings";
                    break;

                case CheckStyle.Check:
                    chr = (char)0xFC;
                    fontName = "Wingdings";
                    break;

                case CheckStyle.CrossRectangle:
                    chr = (char)0xFD;
                    fontName = "Wingdings";
                    break;

                case CheckStyle.CheckRectangle:
                    chr = (char)0xFE;
                    fontName = "Wingdings";
                    break;

                case CheckStyle.CrossCircle:
                    chr = (char)0x56;
                    fontName = "Wingdings 2";
                    break;

                case CheckStyle.DotCircle:
                    chr = (char)0xA4;
                    fontName = "Wingdings";
                    break;

                case CheckStyle.DotRectangle:
                    chr = (char)0xA9;
                    fontName = "Wingdings 2";
                    break;

                case CheckStyle.NoneCircle:
                    chr = (char)0xA1;
                    fontName = "Wingdings";
                    break;

                case CheckStyle.NoneRectangle:
                    chr = (char)0xA8;
                    fontName = "Wingdings";
                    break;
            }

            // The font size is the shorter side, so the glyph fits a square. For example, a 40 by
            // 20 area gives size 20.
            this.textBlock = new TextBlock
            {
                Text = chr.ToString(),
                FontFamily = new FontFamily(fontName),
                Foreground = StiBrushHelper.ToBrush(comp.TextBrush),
                FontSize = Math.Min((float)rectComp.Height, (float)rectComp.Width)
            };

            // GetTextSize

            this.textBlock.Measure(new global::Avalonia.Size(999f, 999f));
            this.textBlock.InvalidateArrange();

            // Centres using DesiredSize from the Measure call above, which has a large bound so
            // the glyph is not constrained. For example, a 40 by 20 area and a 15 by 18 glyph give
            // offsets 12.5 and 1.
            this.textBlock.RenderTransform = new TranslateTransform(
                (rectComp.Width - this.textBlock.DesiredSize.Width) / 2,
                (rectComp.Height - this.textBlock.DesiredSize.Height) / 2);

            this.Children.Add(this.textBlock);
        }
        #endregion

        #region Methods.Internal
        internal void UpdateAfterEditable()
        {
            if (this.textBlock != null)
            {
                // Removes the old glyph first, so redrawing does not stack two text blocks.
                this.Children.Remove(this.textBlock);
                this.textBlock = null;
            }

            this.DrawCheck();
        }
        #endregion

        #region Constructors
        public StiCheckBoxVisual(StiPageVisual pageVisual, StiCheckBox comp)
            : base(pageVisual, comp)
        {
            this.comp = comp;

            this.IsHitTestVisible = false;

            InitSize(comp, StiMargins.Empty);

            if (rectComp.Width < 1 || rectComp.Height < 1)
                return;

            DrawCheck();
            DrawBorder(comp);
        }
        #endregion
    }
}
