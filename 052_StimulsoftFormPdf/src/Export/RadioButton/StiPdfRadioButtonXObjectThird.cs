#if STIMULSOFT_FORM

using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Path;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.RadioButton
{
	internal class StiPdfRadioButtonXObjectThird : StiPdfObject
	{
		internal List<StiPdfPath> PathCollection { get; set; } = new List<StiPdfPath>();

		internal List<byte> Save(StiPdfRadioButton radioButton)
		{
			var oldCulture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
			List<byte> data = new List<byte>();
			var dataMain = new List<byte>();

			foreach (var path in PathCollection)
				path.Save(data);

			StiPdfUtils.AddStartObject(ID, dataMain);
			StiPdfUtils.AddTextLine($"<<", dataMain);
			StiPdfUtils.AddTextLine($"/Type /XObject", dataMain);
			StiPdfUtils.AddTextLine($"/BBox [ 0.000000 0.000000 {Math.Round(radioButton.Size, 4)} {Math.Round(radioButton.Size, 4)} ]", dataMain);
			StiPdfUtils.AddTextLine($"/FormType 1", dataMain);
			StiPdfUtils.AddTextLine($"/Length {data.Count}", dataMain);
			StiPdfUtils.AddTextLine($"/Matrix [ 1.000000 0.000000 0.000000 1.000000 0.000000 0.000000 ]", dataMain);
			StiPdfUtils.AddTextLine($"/Resources <<", dataMain);
			StiPdfUtils.AddTextLine($"/ProcSet [ /PDF ]", dataMain);
			StiPdfUtils.AddTextLine($">>", dataMain);
			StiPdfUtils.AddTextLine($"/Subtype /Form", dataMain);
			StiPdfUtils.AddTextLine($">>", dataMain);
			StiPdfUtils.AddTextLine($"stream", dataMain);
				dataMain.AddRange(data);
				StiPdfUtils.AddTextLine($"", dataMain);
			StiPdfUtils.AddTextLine($"endstream", dataMain);
			StiPdfUtils.AddEndObject(dataMain);
			Thread.CurrentThread.CurrentCulture = oldCulture;
			StartByte = dataMain.Count;

			return dataMain;
		}
	}
}
#endif
