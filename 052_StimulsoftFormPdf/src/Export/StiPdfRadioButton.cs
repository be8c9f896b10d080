/*
 * Places a radio button on a PDF page and holds its state and appearance settings. The layout
 * engine calls Measure for its square footprint, then Arrange to fix its position and register it
 * with the page's drawings. The group annotation and the four appearance objects are exposed here
 * for other export code to fill in. SaveToPageContent writes nothing to the page content stream.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Pdf.Export
{
    internal class StiPdfRadioButton : StiPdfDraw, IStiLayoutItem
    {
        #region IStiLayoutItem

        /// <summary>
        /// The button is a square, so both dimensions come from Size.
        /// </summary>
        public StiSizeD Measure()
        {
            return new StiSizeD(this.Size, this.Size);
        }

        /// <summary>
        /// Layout coordinates run downward from the top, while PDF coordinates run upward from the
        /// bottom. The bottom edge is therefore Page.Height minus Y minus Size: a page height of
        /// 842, a Y of 100 and a Size of 12 give 730. Each call adds this object to ObjectDrawings
        /// again.
        /// </summary>
        public void Arrange(StiRectangleD availableSpace)
        {
            this.X = availableSpace.X;
            this.Y = this.Page.Height - availableSpace.Y - this.Size;
            this.Page.ObjectDrawings.Add(this);
        }

        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }

        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }

        public StiPadding Margin { get; set; }

        #endregion

        /// <summary>
        /// Defaults to a new GUID in 32-digit hex form without hyphens, so two buttons never share
        /// a default name.
        /// </summary>
        internal string Name { get; set; } = Guid.NewGuid().ToString("N");

        internal StiPdfPage Page { get; set; }

        internal StiPdfRadioButtonOneGroupAnnot RadioButtonOneGroupAnnot { set; get; }

        internal StiPdfRadioButtonXObjectFirst RadioButtonXObjectFirst { set; get; } = new StiPdfRadioButtonXObjectFirst();

        internal StiPdfRadioButtonXObjectSecond RadioButtonXObjectSecond { set; get; } = new StiPdfRadioButtonXObjectSecond();

        internal StiPdfRadioButtonXObjectThird RadioButtonXObjectThird { set; get; } = new StiPdfRadioButtonXObjectThird();

        internal StiPdfRadioButtonXObjectFourth RadioButtonXObjectFourth { set; get; } = new StiPdfRadioButtonXObjectFourth();

        internal string RadioButtonForm { set; get; } = "circle";

        /// <summary>
        /// A value of -1 means no button in the group is checked.
        /// </summary>
        internal int CheckedRadioButtonIndex { set; get; } = -1;

        internal decimal X { get; set; }

        internal decimal Y { get; set; }

        internal decimal Size { get; set; }

        internal bool IsChecked { get; set; }

        internal int NumberIndex { get; set; }

        internal string GroupName { set; get; } = "Group1";

        internal List<string> RadioButtonsText { get; set; } = new List<string>();

        internal string TooltipText { get; set; } = "";

        internal bool IsVisible { get; set; } = true;

        internal bool IsTooltip { get; set; }

        internal bool IsObligatory { get; set; }

        internal bool IsEnabled { get; set; }

        internal Color Background { get; set; } = Color.White;

        internal Color Foreground { get; set; } = Color.Black;

        internal Color BorderColor { get; set; } = Color.Black;

        internal Font Font { set; get; }

        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
        }

        internal StiPdfRadioButton(StiPdfPage page)
        {
            this.Page = page;
        }

    }
}
