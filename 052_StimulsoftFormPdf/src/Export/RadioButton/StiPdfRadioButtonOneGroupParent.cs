#if STIMULSOFT_FORM

using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.RadioButton
{
	internal class StiPdfRadioButtonOneGroupParent : StiPdfDocumentObject
	{
		internal bool IsAdd { get; set; }

		internal bool IsAddID { get; set; }

		internal bool IsSave { get; set; }

		internal StiPdfRadioButton RadioButton { get; set; }

        internal List<StiPdfRadioButtonOneGroupAnnot> RadioButtonOneGroupAnnots { get; set; } = new List<StiPdfRadioButtonOneGroupAnnot>();

        internal List<string> NamesCollection { get; set; } = new List<string>();

        internal string GroupName { get; set; }

		internal StiPdfRadioButtonOneGroupParent(StiPdfRadioButton radioButton, StiPdfDocument document) : base(document)
		{
			this.RadioButton = radioButton;
		}

		internal List<byte> Save(StiPdfPage page)
		{
			var oldCulture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
			var lastKids = 0;
			var kids = "";
			int i = 1;
			List<byte> data = new List<byte>();
			var fontNum = page.Document.PdfFontsInfo.GetFontNumber(this.RadioButton.Font);
			byte[] unicodeBOM = { 0xfe, 0xff, 0x04, 0x12, 0x04, 0x4b, 0x04, 0x31, 0x04, 0x3e, 0x04, 0x40, 0x00 };
			var flags = (1 << 14) | (1 << 15);

			StiPdfUtils.AddStartObject(ID, data);
			StiPdfUtils.AddTextLine("<<", data);
			StiPdfUtils.AddTextLine($"/DA (/F{fontNum} 9 Tf {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.RadioButton.Foreground.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.RadioButton.Foreground.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(this.RadioButton.Foreground.B)} rg)", data);
			StiPdfUtils.AddTextLine($"/FT /Btn", data);
            if (!RadioButton.IsEnabled || page.Document.DocumentIsReadOnly)
                flags++;
            if (RadioButton.IsObligatory)
                flags += 1 << 1;
            if (flags > 0)
            {
                StiPdfUtils.AddTextLine($"/Ff {flags}", data);
            }

            foreach (var oneGroupAnnot in RadioButtonOneGroupAnnots)
            {
                kids += $"{oneGroupAnnot.ID} 0 R ";
                i++;
                lastKids = RadioButtonOneGroupAnnots.IndexOf(oneGroupAnnot);
            }

			StiPdfUtils.AddTextLine($"/Kids [ " + kids + " ]", data);


			StiPdfUtils.MultipleStringToByteEncoder("/Opt [ ", NamesCollection, true, data);
			StiPdfUtils.AddEndLine(data);

			if (GroupName != null && GroupName.Length > 0)
			{
				StiPdfUtils.StringToByteEncoder("/T (", GroupName, data);
				StiPdfUtils.AddEndLine(data);
			}

            if (RadioButton.CheckedRadioButtonIndex != -1)
				StiPdfUtils.AddTextLine($"/V /{RadioButton.CheckedRadioButtonIndex}", data);

            if (RadioButton.IsTooltip)
            {
				StiPdfUtils.StringToByteEncoder("/TU (", RadioButton.TooltipText, data);
			}

			StiPdfUtils.AddTextLine(">>", data);
			StiPdfUtils.AddEndObject(data);
			Thread.CurrentThread.CurrentCulture = oldCulture;
			StartByte = data.Count;

			return data;
		}
	}
}
#endif
