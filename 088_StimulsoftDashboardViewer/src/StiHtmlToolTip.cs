/*
 * An owner-drawn tooltip that renders HTML text. The base ToolTip is given the plain text with
 * tags stripped, while Popup sizes the window by measuring the HTML and Draw paints it. Each
 * control registered through SetHtmlToolTip keeps its own HTML; any other target falls back to the
 * last HtmlText set.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Components;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Point = System.Drawing.Point;

namespace Stimulsoft.Dashboard.Viewer
{
    [ToolboxItem(false)]
    public class StiHtmlToolTip : ToolTip
    {
        public String HtmlText { get; set; }

        private StiToolTipObject toolTipObject = new StiToolTipObject();

        /// <summary>
        /// Holds the HTML for each control, keyed by the control the popup belongs to. Entries are
        /// added or replaced here but never removed.
        /// </summary>
        private Dictionary<Control, string> controlHtmlTexts = new Dictionary<Control, string>();

        /// <summary>
        /// Looks up the control's own HTML first; a null control or one with no entry gets the
        /// shared HtmlText.
        /// </summary>
        private string GetHtmlText(Control control)
        {
            string caption;
            if (control != null && controlHtmlTexts.TryGetValue(control, out caption))
                return caption;

            return HtmlText;
        }

        public StiHtmlToolTip()
        {
            this.OwnerDraw = true;
            this.Popup += ToolTip_Popup;
            this.Draw += ToolTip_Draw;
        }

        private void ToolTip_Popup(object sender, PopupEventArgs e)
        {
            e.ToolTipSize = MeasureSize(GetHtmlText(e.AssociatedControl));
        }

        private void ToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            var g = e.Graphics;
            var bounds = e.Bounds;

            using (var brush = new SolidBrush(Color.White))
            {
                g.FillRectangle(brush, bounds);
            }

            // Insets the content by StiScale.I5 on each side, matching the StiScale.I10 that
            // MeasureSize adds to each dimension.
            bounds.Inflate(-StiScale.I5, -StiScale.I5);
            StiAutoSizeHtmlTextHelper.Draw(g, RectangleD.CreateFromRectangle(bounds), GetHtmlText(e.AssociatedControl), toolTipObject, 1, Color.Black, false, StringTrimming.None);

            using (var brush = new SolidBrush(Color.FromArgb(200, 200, 200)))
            using (var pen = new Pen(brush, 1f))
            {
                // Draws a light gray one-pixel frame inside the bounds, after the text.
                g.DrawRectangle(pen, new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1));
            }
        }

        private string GetPlainTextFromHtml(string text)
        {
            // The non-greedy pattern removes each tag separately, so "<b>Hi</b> there" becomes "Hi
            // there". Null or whitespace input is returned unchanged.
            if (!string.IsNullOrWhiteSpace(text))
                return Regex.Replace(text, "<.*?>", string.Empty);

            return text;
        }

        public void ShowHtml(string text, IWin32Window window, System.Drawing.Point point)
        {
            this.HtmlText = text;
            // The base tooltip gets the plain text, while Draw renders HtmlText.
            Show(GetPlainTextFromHtml(text), window, point);
        }

        public void SetHtmlToolTip(Control control, string caption)
        {
            this.HtmlText = caption;
            controlHtmlTexts[control] = caption;
            SetToolTip(control, GetPlainTextFromHtml(caption));
        }

        private Size MeasureSize(string text)
        {
            if (string.IsNullOrEmpty(text))
                return Size.Empty;

            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
            {
                // Wraps to a width of StiScale.XXI(200), with a height of 10000 so the measured
                // height follows the content.
                var rect = new System.Drawing.Rectangle(0, 0, StiScale.XXI(200), 10000);
                var info = StiAutoSizeHtmlTextHelper.Measure(g, RectangleD.CreateFromRectangle(rect), text, toolTipObject, 1).ToSize();
                info.Width += StiScale.I10;
                info.Height += StiScale.I10;

                return info;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                this.Popup -= ToolTip_Popup;
                this.Draw -= ToolTip_Draw;
            }
        }

        /// <summary>
        /// Supplies 12pt Arial, centered both ways, as formatting defaults to the HTML renderer.
        /// </summary>
        private class StiToolTipObject : IStiFont, IStiHorAlignment, IStiVertAlignment
        {
            public Font Font { get; set; } = new Font("Arial", 12);
            public StiHorAlignment HorAlignment { get; set; } = StiHorAlignment.Center;
            public StiVertAlignment VertAlignment { get; set; } = StiVertAlignment.Center;
        }
    }
}
