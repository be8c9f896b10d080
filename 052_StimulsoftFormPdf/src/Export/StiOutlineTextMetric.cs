/*
 * Measures per-character widths of a GDI+ font and caches them lazily in a table with one slot per
 * UTF-16 code unit. A slot holding -1 has not been measured yet. GetWidth fills the whole aligned
 * block of 32 code units containing the requested one in a single pass, under a static lock, on a
 * shared 1x1 bitmap graphics. When AllowImportSystemLibraries is true it uses
 * MeasureCharacterRanges; otherwise it measures each character placed between two "D" characters
 * and subtracts the width of "DD".
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;

namespace Stimulsoft.Form.Pdf.Export
{
	internal class StiOutlineTextMetric
	{
		private static Hashtable outlineTextMetricsCache = new Hashtable();

		private static object lockOutlineTextMetricsCache = new object();

		private static Graphics otmGraphics;

		internal static bool AllowImportSystemLibraries {get;set; } = true;

		/// <summary>
		/// Created on first access from a 1x1 bitmap and then reused for every measurement.
		/// </summary>
		private static Graphics OtmGraphics
		{
			get
			{
				if (otmGraphics == null)
				{
					var largeIcon = new Bitmap(1, 1);
					otmGraphics = Graphics.FromImage(largeIcon);
				}
				return otmGraphics;
			}
		}

		internal int otmAscent;

		internal int otmDescent;

		internal int otmExternalLeading;

		internal int otmsStrikeoutSize;

		internal int otmsStrikeoutPosition;

		internal int otmsUnderscoreSize;

		internal int otmsUnderscorePosition;

		internal Font BaseFont;

		internal int[] Widths;

		internal int GetWidth(int sym)
		{
			if (Widths[sym] == -1)
			{
				lock (lockOutlineTextMetricsCache)
				{
					using (var stringFormat = new StringFormat(StringFormat.GenericTypographic))
					{
						stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
						int num = 32;
						// Clearing the low five bits gives the start of the block, e.g. sym 0x41
						// (65) gives 0x40 (64), so the block covers 64 to 95.
						int num3 = sym & 0xFFE0;
						int num4 = num3 + num;

						if (AllowImportSystemLibraries)
						{
							var stringBuilder = new StringBuilder();
							for (int i = num3; i < num4; i++)
							{
								stringBuilder.Append((char)i);
							}
							var text = stringBuilder.ToString();
							// Each range covers exactly one character, so region j corresponds to
							// code unit num3 + j.
							var array = new CharacterRange[num];
							for (int j = 0; j < num; j++)
							{
								array[j].First = j;
								array[j].Length = 1;
							}
							stringFormat.SetMeasurableCharacterRanges(array);
							var array2 = new Region[num];
							// The layout box is made very large so no character in the block wraps
							// onto a new line.
							float width = 10000000f;
							float height = 10000000f;
							OtmGraphics.MeasureCharacterRanges(text, BaseFont, new RectangleF(0f, 0f, width, height), stringFormat).CopyTo(array2, 0);
							for (int k = num3; k < num4; k++)
							{
								var width2 = (double)array2[k - num3].GetBounds(OtmGraphics).Width;
								Widths[k] = (int)Math.Round(width2);
							}
						}
						else
						{
							var num9 = (double)OtmGraphics.MeasureString("DD", BaseFont, 10000000, stringFormat).Width;
							for (int l = num3; l < num4; l++)
							{
								// Surrounding the character with "D" and subtracting the width of
								// "DD" keeps the spacing at the string edges out of the result.
								var num11 = (double)OtmGraphics.MeasureString("D" + ((char)l).ToString() + "D", BaseFont, 10000000, stringFormat).Width - num9;
								// Combining marks are given zero width.
								if (char.GetUnicodeCategory((char)l) == UnicodeCategory.NonSpacingMark)
								{
									num11 = 0.0;
								}
								Widths[l] = (int)Math.Round(num11 * 0.99);
							}
						}
					}
				}
			}
			return Widths[sym];
		}

		internal StiOutlineTextMetric()
		{
			// Every slot starts at -1, meaning not measured yet.
			Widths = new int[65536];
			for (int i = 0; i < 65536; i++)
			{
				Widths[i] = -1;
			}
		}
	}
}
