/*
 * Builds a StiPdfImportCheckBoxElement from one widget object, reading font, bounds, visibility,
 * flags, tooltip, name and colours from its Properties strings as the button parser does. It needs
 * no object list because no action is resolved, and the checked state comes from AS. A null DA or
 * Rect value ends in an exception.
 */
namespace Stimulsoft.Form.Export.Import_Pdf.CheckBox
{
	#region Using

	using System;
	using System.Collections.Generic;

	using System.Globalization;

	using Stimulsoft.Form.Export.Import_Pdf;					
	using Stimulsoft.Form.Export.Import_Pdf.Fonts;				
	using Stimulsoft.Form.Export.Import_Pdf.Elements;			

	#endregion

	internal class StiPdfCheckBoxParser
	{
		/// <summary>
		/// Parsing check box
		/// </summary>
		/// <param name="document"></param>
		/// <param name="element"></param>
		/// <returns></returns>
		internal static StiPdfImportCheckBoxElement CheckBoxParser(StiPdfImportDocument document, StiPdfImportObject element)
		{
			StiPdfImportCheckBoxElement checkBox = new StiPdfImportCheckBoxElement();

			//Font
			string fontName = (element.Properties["DA"] as string).Split(' ')[0].Remove(0, 2);
			System.Drawing.FontFamily fontFamily = new System.Drawing.FontFamily("Segoe UI");
			foreach (var font in document.Fonts)
			{
				if (font.Name == fontName)
				{
					fontFamily = font.PdfFont.FontFamily;
				}
			}
			checkBox.Font = new System.Drawing.Font(fontFamily, float.Parse((element.Properties["DA"] as string).Split(' ')[1], CultureInfo.InvariantCulture), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);

			//Widht, height, X, Y
			var textBoxRectMass = (element.Properties["Rect"] as string).Split(' ');
			// Rect tokens 1 to 4 are read, and Width and Height are tokens 3 and 4 minus X and Y.
			checkBox.X = decimal.Parse(textBoxRectMass[1].ToString(), CultureInfo.InvariantCulture);
			checkBox.Y = decimal.Parse(textBoxRectMass[2].ToString(), CultureInfo.InvariantCulture);
			checkBox.Width = decimal.Parse(textBoxRectMass[3].ToString(), System.Globalization.CultureInfo.InvariantCulture) - checkBox.X;
			checkBox.Height = decimal.Parse(textBoxRectMass[4].ToString(), System.Globalization.CultureInfo.InvariantCulture) - checkBox.Y;

			//Visible
			if (element.Properties["F"] as string == "4")
			{
				checkBox.IsVisible = true;
			}
			else if (element.Properties["F"] as string == "6")
			{
				checkBox.IsVisible = false;
			}

			//Is checked
			if (element.Properties["AS"] as string == "0")
			{
				// Only the AS values 0 and Off are mapped; any other state name leaves isChecked
				// false, its default.
				checkBox.isChecked = true;
			}
			else if (element.Properties["AS"] as string == "Off")
			{
				checkBox.isChecked = false;
			}

			//Ed ReadOnly and Required
			if (element.Properties["Ff"] as string == "1")
			{
				// Ff is compared as an exact string, so 1, 2 and 3 map to read-only, required or
				// both, and any other bit mix sets neither.
				checkBox.IsReadOnly = true;
			}
			else if (element.Properties["Ff"] as string == "2")
			{
				checkBox.Required = true;
			}
			else if (element.Properties["Ff"] as string == "3")
			{
				checkBox.IsReadOnly = true;
				checkBox.Required = true;
			}

			//Tooltip
			if (element.Properties["TU"] != null)
			{
				// Unlike the button tooltip, three characters are cut from the end here, then NULs
				// are removed and the first three characters are cut.
				checkBox.Tooltip = (element.Properties["TU"] as string).Remove((element.Properties["TU"] as string).Length - 3, 3).Replace("\0", "").Remove(0, 3);
			}

			//Name
			if (element.Properties["T"] != null)
			{
				// T is trimmed by one character at each end.
				checkBox.Name = (element.Properties["T"] as string).Remove((element.Properties["T"] as string).Length - 1, 1).Remove(0, 1);
			}

			//Background
			if (!string.IsNullOrEmpty(element.Properties["BG"] as string))
			{
				var valBack = (element.Properties["BG"] as string).Remove((element.Properties["BG"] as string).Length - 3, 3).Remove(0, 2).Split(' ');
				// Parsing stops at the first bad token and keeps the components added before it.
				try
				{
					for (int i = 0; i < valBack.Length; i++)
					{
						checkBox.ARGBBackground.Add(double.Parse(valBack[i], System.Globalization.CultureInfo.InvariantCulture));
					}
				}
				catch
				{
				}
			}
			if (!string.IsNullOrEmpty(element.Properties["DA"] as string))
			{
				var valFore = (element.Properties["DA"] as string).Remove((element.Properties["DA"] as string).Length - 3, 3).Remove(0, 2).Split(' ');
				try
				{
					// Foreground takes the trimmed DA tokens from index 3 through the second to
					// last.
					for (int i = 3; i < valFore.Length - 1; i++)
					{
						checkBox.ARGBForeground.Add(double.Parse(valFore[i], System.Globalization.CultureInfo.InvariantCulture));
					}
				}
				catch
				{
				}
			}

			return checkBox;
		}
	}
}
