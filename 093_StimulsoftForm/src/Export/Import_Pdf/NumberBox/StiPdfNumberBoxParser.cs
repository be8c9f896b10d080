/*
 * Builds a StiPdfImportNumberBoxElement from one widget object's Properties strings and shares the
 * font, bounds, visibility, name, tooltip and colour steps with the other field parsers. V1 names
 * an object whose JS script supplies the minimum and maximum. K names one whose JS supplies the
 * decimal digits, thousand separator, symbol and symbol side. Both scripts are read by fixed
 * space-separated token positions, so any other layout throws or yields other values.
 */
namespace Stimulsoft.Form.Export.Import_Pdf.NumberBox
{
	#region Using
	using System;
	using System.Collections.Generic;

	using System.Globalization;

	using Stimulsoft.Form.Export.Import_Pdf;
	using Stimulsoft.Form.Export.Import_Pdf.Elements;
	using Stimulsoft.Form.Export.Import_Pdf.ImportUtils;
	#endregion

	/// <summary>
	/// Builds a number box from one widget annotation; DA and Rect must be present, and an A-free
	/// field's V string, when present, should end in a closing character.
	/// </summary>
	internal class StiPdfNumberBoxParser
	{
		/// <summary>
		/// Parsing number box
		/// </summary>
		/// <param name="document"></param>
		/// <param name="element"></param>
		/// <returns></returns>
		internal static StiPdfImportNumberBoxElement	NumberBoxParser(StiPdfImportDocument document, List<StiPdfImportObject> objects, StiPdfImportObject element)
		{
			StiPdfImportNumberBoxElement numberBox = new StiPdfImportNumberBoxElement();

			//Font
			string fontName = (element.Properties["DA"] as string).Split(' ')[0].Remove(0, 2);
			// The first DA token minus two characters is matched against document.Fonts; the last
			// match wins, and Segoe UI is used when nothing matches.
			System.Drawing.FontFamily fontFamily = new System.Drawing.FontFamily("Segoe UI");
			foreach (var font in document.Fonts)
			{
				if (font.Name == fontName)
				{
					fontFamily = font.PdfFont.FontFamily;
				}
			}
			// The second DA token is the size in points, parsed with the invariant culture, like
			// the parsing used elsewhere.
			numberBox.Font = new System.Drawing.Font(fontFamily, float.Parse((element.Properties["DA"] as string).Split(' ')[1], CultureInfo.InvariantCulture), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);

			//Widht, height, X, Y
			var textBoxRectMass = (element.Properties["Rect"] as string).Split(' ');
			// Rect tokens 1 to 4 are read, so "[ 0 0 50 20 ]" gives Width 50 and Height 20.
			numberBox.X = decimal.Parse(textBoxRectMass[1].ToString(), CultureInfo.InvariantCulture);
			numberBox.Y = decimal.Parse(textBoxRectMass[2].ToString(), CultureInfo.InvariantCulture);
			numberBox.Width = decimal.Parse(textBoxRectMass[3].ToString(), System.Globalization.CultureInfo.InvariantCulture) - numberBox.X;
			numberBox.Height = decimal.Parse(textBoxRectMass[4].ToString(), System.Globalization.CultureInfo.InvariantCulture) - numberBox.Y;

			//Text
			if (!string.IsNullOrEmpty(element.Properties["V"] as string) && (element.Properties["V"] as string)[(element.Properties["V"] as string).Length - 1].ToString() != "R")
			{
				// A V ending in R, as an indirect reference does, is skipped; otherwise its first
				// and last characters are cut, so a five-character value keeps its middle three.
				numberBox.Numbers = (element.Properties["V"] as string).Remove((element.Properties["V"] as string).Length - 1, 1).Remove(0, 1);
			}

			//Min and max values
			if (!string.IsNullOrEmpty(element.Properties["V1"] as string))
			{
				string minAndMaxStr = element.Properties["V1"] as string;
				// Only the first token of V1 is used, as an object id. That object's JS is split
				// on spaces: token 1 is the minimum, and token 3 without its last four characters
				// is the maximum.
				int objMinAndMax = Int32.Parse(minAndMaxStr.Split(' ')[0]);
				StiPdfImportObject objectMinAndMax = StiPdfImportUtils.GetObjById(objects, objMinAndMax);

				numberBox.IsMinMaxValues = true;
				numberBox.MinValue = decimal.Parse((objectMinAndMax.Properties["JS"] as string).Split(' ')[1], System.Globalization.CultureInfo.InvariantCulture);
				numberBox.MaxValue = decimal.Parse((objectMinAndMax.Properties["JS"] as string).Split(' ')[3].Remove((objectMinAndMax.Properties["JS"] as string).Split(' ')[3].Length - 4, 4), System.Globalization.CultureInfo.InvariantCulture);
			}

			//Visible
			if (element.Properties["F"] as string == "4")
			{
				numberBox.IsVisible = true;
			}
			else if (element.Properties["F"] as string == "6")
			{
				numberBox.IsVisible = false;
			}

			//Ed ReadOnly and Required
			if (element.Properties["Ff"] as string != null)
			{
				// Ff is parsed as an integer, so a non-numeric value throws; only 1, 2 and 3 are
				// mapped, and other bit mixes set neither flag.
				int ffInt = int.Parse(element.Properties["Ff"] as string);
				if (ffInt == 1)
				{
					numberBox.IsReadOnly = true;
				}
				else if (ffInt == 2)
				{
					numberBox.Required = true;
				}
				else if (ffInt == 3)
				{
					numberBox.IsReadOnly = true;
					numberBox.Required = true;
				}
			}

			//Max length
			if (element.Properties["MaxLen"] != null)
			{
				numberBox.IsMaxLength = true;
				// MaxLen must be an integer string.
				numberBox.MaxLengthCount = int.Parse(element.Properties["MaxLen"] as string);
			}

			//Name
			if (element.Properties["T"] != null)
			{
				numberBox.Name = (element.Properties["T"] as string).Remove((element.Properties["T"] as string).Length - 1, 1).Remove(0, 1);
			}

			//Tooltip
			if (element.Properties["TU"] != null)
			{
				numberBox.Tooltip = (element.Properties["TU"] as string).Remove((element.Properties["TU"] as string).Length - 1, 1).Replace("\0", "").Remove(0, 3);
			}

			//Text horizontal alignment
			if (string.IsNullOrEmpty(element.Properties["Q"] as string))
			{
				// A missing Q means left, 1 means center and 2 means right; any other value, 0
				// included, leaves the alignment as the element holds it.
				numberBox.TextHorizontalAlignment = StiHorizontalAlignment.Left;
			}
			else if (element.Properties["Q"] as string == "1")
			{
				numberBox.TextHorizontalAlignment = StiHorizontalAlignment.Center;
			}
			else if (element.Properties["Q"] as string == "2")
			{
				numberBox.TextHorizontalAlignment = StiHorizontalAlignment.Right;
			}

			//Background
			if (!string.IsNullOrEmpty(element.Properties["BG"] as string))
			{
				var valBack = (element.Properties["BG"] as string).Remove((element.Properties["BG"] as string).Length - 3, 3).Remove(0, 2).Split(' ');
				// A bad token ends the loop quietly and keeps the components added before it.
				try
				{
					for (int i = 0; i < valBack.Length; i++)
					{
						numberBox.ARGBBackground.Add(double.Parse(valBack[i], System.Globalization.CultureInfo.InvariantCulture));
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
						numberBox.ARGBForeground.Add(double.Parse(valFore[i], System.Globalization.CultureInfo.InvariantCulture));
					}
				}
				catch
				{
				}
			}

			if (!string.IsNullOrEmpty(element.Properties["K"] as string))
			{
				string minAndMaxStr = element.Properties["K"] as string;
				int objMinAndMax = Int32.Parse(minAndMaxStr.Split(' ')[0]);
				StiPdfImportObject objectMinAndMax = StiPdfImportUtils.GetObjById(objects, objMinAndMax);

				// IsMinMaxValues ends true exactly when V1 has a value, matching what the V1 block
				// already set.
				numberBox.IsMinMaxValues = !string.IsNullOrEmpty(element.Properties["V1"] as string);
				// Token 0 of the K script must hold at least two '(' characters; the text after
				// the second, without commas, is the digit count, so the token a(b(2, gives 2.
				numberBox.DecimalDigits = Int32.Parse((objectMinAndMax.Properties["JS"] as string).Split(' ')[0].Split('(')[2].Replace(",", ""));
				numberBox.ThousandSeparator = Int32.Parse((objectMinAndMax.Properties["JS"] as string).Split(' ')[1].Replace(",", ""));
				// Token 4 without quotes and commas is the symbol, and token 5 minus its last four
				// characters must parse as a bool.
				numberBox.Symbol = (objectMinAndMax.Properties["JS"] as string).Split(' ')[4].Replace("\"", "").Replace(",", "");
				numberBox.SymbolPlaseIsOnRightSyde = bool.Parse((objectMinAndMax.Properties["JS"] as string).Split(' ')[5].Remove((objectMinAndMax.Properties["JS"] as string).Split(' ')[5].Length - 4, 4));
			}

			return numberBox;
		}
	}
}
