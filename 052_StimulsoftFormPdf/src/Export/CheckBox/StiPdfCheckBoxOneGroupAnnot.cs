/*
 * Serializes one widget of a check-box group as a child annotation whose field entries live in a
 * StiPdfCheckBoxOneGroupParent. Each widget's on state is named by its position in the parent's
 * CheckBoxOneGroupAnnots list, so widgets of the same group switch on under distinct names, and
 * /Parent links the widget back to the group object. Appearance XObjects come from the
 * StiPdfCheckBox rather than being passed in. Field-level entries such as /FT, /Ff, /T and /V are
 * written by the parent, not here.
 */
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;

namespace Stimulsoft.Form.Pdf.Export.CheckBox
{
    internal class StiPdfCheckBoxOneGroupAnnot : StiPdfObject
    {
        #region Properties
        internal StiPdfCheckBoxOneGroupParent GroupParent { get; set; } = null;

        internal StiPdfCheckBox CheckBox { get; set; } = null;
        #endregion

        #region Methods
        internal List<byte> Save(StiPdfPage page)
        {
            var oldCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            // The widget must already be in GroupParent.CheckBoxOneGroupAnnots; the third widget,
            // for example, has index 2, so its on state is /2 and its appearance keys read "/2
            // <id> 0 R".
            int numberIDXObject = GroupParent.CheckBoxOneGroupAnnots.IndexOf(this);

            //appearance of checkbox

            var bytes = new List<byte>();
            StiPdfUtils.AddStartObject(ID, bytes);
            StiPdfUtils.AddTextLine("<<", bytes);
            StiPdfUtils.AddTextLine("/Type /Annot", bytes);
            StiPdfUtils.AddTextLine("/AP <<", bytes);
            // As with the stand-alone box, PDF/A output omits the /D appearances.
            if (!page.Document.PdfA1 && !page.Document.PdfA2 && !page.Document.PdfA3)
            {
                StiPdfUtils.AddTextLine("/D <<", bytes);
                StiPdfUtils.AddTextLine($"/{numberIDXObject} {this.CheckBox.CheckBoxXObjectThird.ID} 0 R", bytes);
                StiPdfUtils.AddTextLine($"/Off {this.CheckBox.CheckBoxXObjectFourth.ID} 0 R", bytes);
                StiPdfUtils.AddTextLine(">>", bytes);
            }
            StiPdfUtils.AddTextLine("/N <<", bytes);
            StiPdfUtils.AddTextLine($"/{numberIDXObject} {this.CheckBox.CheckBoxXObjectFirst.ID} 0 R", bytes);
            StiPdfUtils.AddTextLine($"/Off {this.CheckBox.CheckBoxXObjectSecond.ID} 0 R", bytes);
            StiPdfUtils.AddTextLine(">>", bytes);
            StiPdfUtils.AddTextLine(">>", bytes);
            // Unlike the stand-alone annotation, the state here is not forced to /Off under PDF/A,
            // so a checked widget shows its indexed state.
            if (this.CheckBox.IsChecked)
                StiPdfUtils.AddTextLine($"/AS /{numberIDXObject}", bytes);
            else
                StiPdfUtils.AddTextLine("/AS /Off", bytes);
            // 4 means Print; 6 means Print plus Hidden.
            if (this.CheckBox.IsVisible)
                StiPdfUtils.AddTextLine("/F 4", bytes);
            else
                StiPdfUtils.AddTextLine("/F 6", bytes);
            StiPdfUtils.AddTextLine("/MK <<", bytes);
            // Colours go into /MK only when they differ from Color.Transparent and have a non-zero
            // alpha.
            if (this.CheckBox.BorderColor.ToArgb() != System.Drawing.Color.Transparent.ToArgb())
            {
                if (this.CheckBox.BorderColor.A != 0)
                {
                    StiPdfUtils.AddTextLine($"/BC [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.BorderColor.B)} ]", bytes);
                }
            }
            if (this.CheckBox.Background.ToArgb() != System.Drawing.Color.Transparent.ToArgb())
            {
                if (this.CheckBox.Background.A != 0)
                {
                    StiPdfUtils.AddTextLine($"/BG [ {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.CheckBox.Background.B)} ]", bytes);
                }
            }
            StiPdfUtils.AddTextLine(">>", bytes);

            // The CheckBoxText options are encoded by the shared helper and then finished with an
            // end of line.
            StiPdfUtils.OptionsStringToByteEncoder(this.CheckBox.CheckBoxText, true, bytes);
            StiPdfUtils.AddEndLine(bytes);
            StiPdfUtils.AddTextLine($"/P {this.CheckBox.Page.Media.ID} 0 R", bytes);
            StiPdfUtils.AddTextLine($"/Parent {GroupParent.ID} 0 R", bytes);
            // The same square as the stand-alone box: X = 0, Y = 100, Size = 10 gives [ 0 100 10
            // 110 ].
            StiPdfUtils.AddTextLine($"/Rect [ {System.Math.Round(this.CheckBox.X, 4)} {System.Math.Round(this.CheckBox.Y, 4)} {System.Math.Round(this.CheckBox.X + this.CheckBox.Size, 4)} {System.Math.Round(this.CheckBox.Y + this.CheckBox.Size, 4)} ]", bytes);
            StiPdfUtils.AddTextLine("/Subtype /Widget", bytes);
            StiPdfUtils.AddTextLine(">>", bytes);
            StiPdfUtils.AddEndObject(bytes);

            Thread.CurrentThread.CurrentCulture = oldCulture;
            this.StartByte = bytes.Count;
            return bytes;
        }
        #endregion

        #region ctor
        /// <summary>
        /// The parent supplies both the index used for state names and the /Parent reference.
        /// </summary>
        internal StiPdfCheckBoxOneGroupAnnot(StiPdfCheckBox checkBox, StiPdfCheckBoxOneGroupParent groupParent)
        {
            this.CheckBox = checkBox;
            this.GroupParent = groupParent;
        }
        #endregion
    }
}
