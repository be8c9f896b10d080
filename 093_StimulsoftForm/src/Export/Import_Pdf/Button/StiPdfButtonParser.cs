/*
 * Builds a StiPdfImportButtonElement from one widget object's Properties strings: DA gives font
 * and foreground, Rect the bounds, CA the caption, and F, Ff, T and TU give visibility, read-only
 * state, name and tooltip. The first token of A is looked up in objects, and that action object's
 * S, Flags and F decide between clear and submit, and set the submit format and the URL. A null
 * DA, Rect, CA or A value ends in an exception.
 */
namespace Stimulsoft.Form.Export.Import_Pdf.Button
{
	#region Using
	using System;
	using System.Collections.Generic;

	using System.Globalization;

	using Stimulsoft.Form.Export.Import_Pdf;
	using Stimulsoft.Form.Export.Import_Pdf.Elements;
	using Stimulsoft.Form.Export.Import_Pdf.ImportUtils;
	#endregion

	internal class StiPdfButtonParser
	{
		/// <summary>
		/// Parsing button
		/// </summary>
		/// <param name="document"></param>
		/// <param name="element"></param>
		/// <returns></returns>
		internal static StiPdfImportButtonElement ButtonParser(StiPdfImportDocument document, List<StiPdfImportObject> objects, StiPdfImportObject element)
		{
			StiPdfImportButtonElement button = new StiPdfImportButtonElement();

			//Font
			string fontName = (element.Properties["DA"] as string).Split(' ')[0].Remove(0, 2);
			// Token 0 of DA, minus its first two characters, names the font. Segoe UI stays when
			// nothing matches, and when several fonts match, the last one wins because the loop
			// never breaks.
			System.Drawing.FontFamily fontFamily = new System.Drawing.FontFamily("Segoe UI");
			foreach (var font in document.Fonts)
			{
				if (font.Name == fontName)
				{
					fontFamily = font.PdfFont.FontFamily;
				}
			}
			// Token 1 of DA is the size in points, read with the invariant culture so a dot
			// decimal parses on any locale.
			button.Font = new System.Drawing.Font(fontFamily, float.Parse((element.Properties["DA"] as string).Split(' ')[1], CultureInfo.InvariantCulture), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);

			//Widht, height, X, Y
			var textBoxRectMass = (element.Properties["Rect"] as string).Split(' ');
			// Rect tokens 1 to 4 are read and token 0 is skipped, so "[ 10 20 110 40 ]" gives X
			// 10, Y 20, Width 100 and Height 20.
			button.X = decimal.Parse(textBoxRectMass[1].ToString(), CultureInfo.InvariantCulture);
			button.Y = decimal.Parse(textBoxRectMass[2].ToString(), CultureInfo.InvariantCulture);
			button.Width = decimal.Parse(textBoxRectMass[3].ToString(), System.Globalization.CultureInfo.InvariantCulture) - button.X;
			button.Height = decimal.Parse(textBoxRectMass[4].ToString(), System.Globalization.CultureInfo.InvariantCulture) - button.Y;

			//Text
			button.Text = (element.Properties["CA"] as string).Remove((element.Properties["CA"] as string).Length - 1, 1).Replace("\0", "").Remove(0, 3);

			//Visible
			if (element.Properties["F"] as string == "4")
			{
				// Only F values 4 and 6 are mapped; any other value leaves IsVisible as the base
				// element holds it.
				button.IsVisible = true;
			}
			else if (element.Properties["F"] as string == "6")
			{
				button.IsVisible = false;
			}

			//Ed ReadOnly and Required
			if (element.Properties["Ff"] as string == "65537")
			{
				// Only the exact Ff string 65537 marks the button read-only.
				button.IsReadOnly = true;
			}

			//Name
			if (element.Properties["T"] != null)
			{
				button.Name = (element.Properties["T"] as string).Remove((element.Properties["T"] as string).Length - 1, 1).Remove(0, 1);
			}

			//Tip
			if (element.Properties["TU"] != null)
			{
				// TU loses its last character, then every NUL, then its first three characters.
				button.Tooltip = (element.Properties["TU"] as string).Remove((element.Properties["TU"] as string).Length - 1, 1).Replace("\0", "").Remove(0, 3);
			}

			//A event
			string aEvent = element.Properties["A"] as string;
			int aEventInt = Int32.Parse(aEvent.Split(' ')[0]);

			StiPdfImportObject objectAEvent = StiPdfImportUtils.GetObjById(objects, aEventInt);
			if (objectAEvent.Properties["S"] as string == "ResetForm")
			{
				// Any S value other than ResetForm or SubmitForm leaves both action flags false.
				button.IsClearForm = true;
			}
			else if (objectAEvent.Properties["S"] as string == "SubmitForm")
			{
				button.IsSendForm = true;

				if (objectAEvent.Properties["Flags"] != null)
				{
					var flag = int.Parse(objectAEvent.Properties["Flags"] as string);
					// A value of 512 or more sets the date flag and has 512 subtracted; the rest
					// must then equal exactly 0, 256, 4 or 32. For example, 516 gives
					// IsDateStandartFormat plus IsSendHtml, while 36 sets no format.
					if (flag >= 512)
					{
						button.IsDateStandartFormat = true;
						flag -= 512;
					}
					if (flag == 0)
					{
						button.IsSendFDF = true;
					}
					else if (flag == 256)
					{
						button.IsSendAllPdf = true;
					}
					else if (flag == 4)
					{
						button.IsSendHtml = true;
					}
					else if (flag == 32)
					{
						button.IsSendXFDF = true;
					}
				}
				else
				{
					// With no Flags, the button submits as FDF.
					button.IsSendFDF = true;
				}
				if (objectAEvent.Properties["F"] != null)
				{
					// The action's F, without its first and last character, becomes the URL.
					button.URL = (objectAEvent.Properties["F"] as string).Remove((objectAEvent.Properties["F"] as string).Length - 1, 1).Remove(0, 1);
				}
			}

			//Background
			if (!string.IsNullOrEmpty(element.Properties["BG"] as string))
			{
				var valBack = (element.Properties["BG"] as string).Remove((element.Properties["BG"] as string).Length - 3, 3).Remove(0, 2).Split(' ');
				// A token that fails to parse ends the loop quietly and keeps the components added
				// before it.
				try
				{
					for (int i = 0; i < valBack.Length; i++)
					{
						button.ARGBBackground.Add(double.Parse(valBack[i], System.Globalization.CultureInfo.InvariantCulture));
					}
				}
				catch{}
			}
			if (!string.IsNullOrEmpty(element.Properties["DA"] as string))
			{
				// Tokens from index 3 up to the one before last become foreground components, so a
				// trimmed DA of seven tokens gives tokens 3, 4 and 5.
				var valFore = (element.Properties["DA"] as string).Remove((element.Properties["DA"] as string).Length - 3, 3).Remove(0, 2).Split(' ');
				try
				{
					for (int i = 3; i < valFore.Length - 1; i++)
					{
						button.ARGBForeground.Add(double.Parse(valFore[i], System.Globalization.CultureInfo.InvariantCulture));
					}
				}
				catch{}
			}

			return button;
		}
	}
}
