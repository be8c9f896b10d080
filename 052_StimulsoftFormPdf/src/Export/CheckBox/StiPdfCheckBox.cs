/*
 * A checkbox for PDF export that also acts as a layout item. Measure reports a square of side
 * Size. Arrange converts the top-down layout position into PDF coordinates, which count up from
 * the page bottom, and then adds the checkbox to its page's ObjectDrawings. The class holds the
 * checkbox's state, colors and names, and owns the appearance sub-objects, two of which the
 * constructor binds back to this instance. It writes nothing into page content itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Stimulsoft.Form;
using System.Drawing.Printing;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Layout;

namespace Stimulsoft.Form.Pdf.Export.CheckBox
{
    internal class StiPdfCheckBox : StiPdfDraw, IStiLayoutItem
    {
        #region IStiLayoutItem
        public StiSizeD Measure()
        {
            // Width and height are both Size, so the layout always reserves a square.
            return new StiSizeD(this.Size, this.Size);
        }

        public void Arrange(StiRectangleD availableSpace)
        {
            X = availableSpace.X;
            // Converts the layout Y, measured from the top, into a PDF Y for the lower edge. For
            // example, page height 842, availableSpace.Y 100 and Size 12 give 842 - 100 - 12 + 1 =
            // 731.
            Y = (Page.Height - availableSpace.Y - Size) + 1;
            // Registration with the page happens here rather than in the constructor, so a
            // checkbox that is never arranged is never drawn.
            Page.ObjectDrawings.Add(this);
        }

        public StiLayoutVerticalAlignment VerticalAlignment { get; set; }
        public StiLayoutHorizontalAlignment HorizontalAlignment { get; set; }

        public StiPadding Margin { get; set; }
        #endregion

        #region Properties     
        internal StiPdfPage Page { get; set; }
        internal decimal Size { get; set; }
        internal bool IsChecked { get; set; }
        internal bool IsTooltip { get; set; }
        internal bool IsObligatory { get; set; }
        internal bool IsEnabled { get; set; }
        internal decimal X { get; set; }
        internal decimal Y { get; set; }
        internal string TooltipText { get; set; } = "";
        internal bool IsVisible { get; set; } = true;
        /// <summary>
        /// GroupName, Name and CheckBoxText each default to a new 32-digit hex GUID string, so
        /// separate instances never share a default value.
        /// </summary>
        internal string GroupName { get; set; } = Guid.NewGuid().ToString("N");
        internal string Name { get; set; } = Guid.NewGuid().ToString("N");
        internal string CheckBoxText { get; set; } = Guid.NewGuid().ToString("N");

        /// <summary>
        /// The First and Third appearance objects are created in the constructor, Second and Fourth
        /// by initializers, and CheckBoxOneGroupAnnot is left null until assigned.
        /// </summary>
        internal StiPdfCheckBoxXObjectFirst CheckBoxXObjectFirst { get; set; }
        internal StiPdfCheckBoxXObjectFourth CheckBoxXObjectFourth { get; set; } = new StiPdfCheckBoxXObjectFourth();
        internal StiPdfCheckBoxXObjectThird CheckBoxXObjectThird { get; set; }
        internal StiPdfCheckBoxXObjectSecond CheckBoxXObjectSecond { get; set; } = new StiPdfCheckBoxXObjectSecond();
        internal StiPdfCheckBoxOneGroupAnnot CheckBoxOneGroupAnnot { get; set; }

        internal Color Background { get; set; } = Color.White;
        internal Color Foreground { get; set; } = Color.Black;
        internal Color BorderColor { get; set; } = Color.Black;
        #endregion

        #region Methods.Override
        /// <summary>
        /// Empty on purpose: nothing for the checkbox is written to the page content stream here.
        /// </summary>
        internal override void SaveToPageContent(StiPdfPage Page, List<byte> data)
        {
        }
        #endregion

        #region Ctor
        internal StiPdfCheckBox(StiPdfPage page)
        {
            this.Page = page;
            // These two need `this`, which C# does not allow in property initializers, so they are
            // built in the constructor.
            this.CheckBoxXObjectFirst = new StiPdfCheckBoxXObjectFirst(this);
            this.CheckBoxXObjectThird = new StiPdfCheckBoxXObjectThird(this);
        }
        #endregion
    }
}
