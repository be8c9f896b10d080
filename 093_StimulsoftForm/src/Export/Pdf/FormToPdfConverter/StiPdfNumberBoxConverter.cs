/*
 * Converts a number box element into a one-row, three-column PDF grid: a left unit text, the
 * fillable number field in the middle column (which has the stretch option), and a right unit
 * text. The field first copies fonts, colors, tooltip, read-only, required and range settings from
 * the element. It then records whether a unit label or currency string is shown inside it as a
 * prefix or suffix. Next, the value is formatted with the element's thousand separator and decimal
 * digits. The unit or currency is either written into a side text (Left, Right) or joined onto the
 * formatted string (prefix and suffix forms), and that final string is what the field receives as
 * Numbers.
 */
using Stimulsoft.Form;
using Stimulsoft.Form.Export.Pdf.NumberBox;
using Stimulsoft.Form.Export.Pdf.Page;
using Stimulsoft.Form.Export.Pdf.Text;
using Stimulsoft.Form.Export.Pdf.Utils;
using Stimulsoft.Form.Export.Services.Pdf.ExportToPdf;
using Stimulsoft.Form.Helpers;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using System;
using System.Globalization;

namespace Stimulsoft.Form.Export.Pdf.FormToPdfConverter
{
	internal class StiPdfNumberBoxConverter
	{
		/// <summary>
		/// Both side texts are always created and added, even when they stay empty, so the number
		/// field always sits in column 1 of 3.
		/// </summary>
		internal static StiGridLayout ExportNumberBox(StiPdfPage pdfPage, StiNumberBoxElement numberBox)
		{
			// This initial text is unformatted; the last step replaces it with the formatted,
			// decorated value.
			string numbersText = numberBox.Value.ToString();
			StiPdfNumberBox stiPdfNumberBox = new StiPdfNumberBox(pdfPage);
			stiPdfNumberBox.Font = numberBox.ElementFont;
			stiPdfNumberBox.Numbers = numbersText;
			stiPdfNumberBox.DecimalNumbers = numberBox.Value;
			if (!string.IsNullOrEmpty(numberBox.Tooltip))
			{
				stiPdfNumberBox.IsTooltip = true;
				stiPdfNumberBox.ToolTipText = numberBox.Tooltip;
			}
			stiPdfNumberBox.Background = numberBox.ElementBackgroundColor;
			stiPdfNumberBox.Foreground = numberBox.ElementTextColor;
			stiPdfNumberBox.IsUnderLine = numberBox.ElementFont.Underline;
			stiPdfNumberBox.BorderColor = numberBox.ElementBorderColor;
			stiPdfNumberBox.ISReadOnly = numberBox.ReadOnly;
			stiPdfNumberBox.IsObligatory = numberBox.Required;
			stiPdfNumberBox.BorderWeight = numberBox.ElementBorderWeight;
			stiPdfNumberBox.Name = numberBox.GetFullName();
			// Only the prefix and suffix alignments place a label inside the field; Left and Right
			// use the side texts instead. Any remaining alignment that is not a suffix form is
			// handled as a prefix here.
			if (numberBox.ElementUnitAlignment != StiUnitAlignment.Left && numberBox.ElementUnitAlignment != StiUnitAlignment.Right)
			{
				if (numberBox.ElementUnitAlignment == StiUnitAlignment.SuffixWithSpace || numberBox.ElementUnitAlignment == StiUnitAlignment.PrefixWithSpace)
				{
					stiPdfNumberBox.IsSuffixOrPrefixNeedSpace = true;
				}
				if (numberBox.ElementUnitAlignment == StiUnitAlignment.Suffix || numberBox.ElementUnitAlignment == StiUnitAlignment.SuffixWithSpace)
				{
					stiPdfNumberBox.SuffixOrPrefixText = numberBox.UnitLabel;
					stiPdfNumberBox.IsSuffix = true;
				}
				else
				{
					stiPdfNumberBox.SuffixOrPrefixText = numberBox.UnitLabel;
					stiPdfNumberBox.IsPrefix = true;
				}
			}
			// For currency numbers, this sets the same flags again but replaces the label text
			// with the currency string, so the currency takes the place of the unit label.
			if (numberBox.ElementNumberType == StiNumberType.Currency && numberBox.ElementUnitAlignment != StiUnitAlignment.Left && numberBox.ElementUnitAlignment != StiUnitAlignment.Right)
			{
				if (numberBox.ElementUnitAlignment == StiUnitAlignment.SuffixWithSpace || numberBox.ElementUnitAlignment == StiUnitAlignment.PrefixWithSpace)
				{
					stiPdfNumberBox.IsSuffixOrPrefixNeedSpace = true;
				}
				if (numberBox.ElementUnitAlignment == StiUnitAlignment.Suffix || numberBox.ElementUnitAlignment == StiUnitAlignment.SuffixWithSpace)
				{
					stiPdfNumberBox.SuffixOrPrefixText = numberBox.ElementCurrency;
					stiPdfNumberBox.IsSuffix = true;
				}
				else
				{
					stiPdfNumberBox.SuffixOrPrefixText = numberBox.ElementCurrency;
					stiPdfNumberBox.IsPrefix = true;
				}
			}
			// With DigitCount, Maximum is a digit limit, and with ValueRange the bounds apply; both
			// only when UseRange is set.
			if (numberBox.RangeFormat == StiNumberRangeFormat.DigitCount)
			{
				stiPdfNumberBox.ISMaxLength = numberBox.UseRange;
				stiPdfNumberBox.MaxLengthCount = numberBox.Maximum;
			}
			if (numberBox.RangeFormat == StiNumberRangeFormat.ValueRange)
			{
				stiPdfNumberBox.IsMinMaxValues = numberBox.UseRange;
				stiPdfNumberBox.MinValue = Convert.ToDecimal(numberBox.Minimum);
				stiPdfNumberBox.MaxValue = Convert.ToDecimal(numberBox.Maximum);
			}
			stiPdfNumberBox.IsVisible = numberBox.Visible;
			stiPdfNumberBox.Margin = new StiPadding(0m, 0m, 0m, 0m);
			stiPdfNumberBox.VerticalAlignment = StiLayoutVerticalAlignment.Center;
			// Any alignment value other than these three leaves TextAlignment unchanged.
			switch (numberBox.ContentAlignment)
			{
			case StiHorizontalAlignment.Left:
				stiPdfNumberBox.TextAlignment = StiHorizontalAlignment.Left;
				break;
			case StiHorizontalAlignment.Center:
				stiPdfNumberBox.TextAlignment = StiHorizontalAlignment.Center;
				break;
			case StiHorizontalAlignment.Right:
				stiPdfNumberBox.TextAlignment = StiHorizontalAlignment.Right;
				break;
			}
			StiPdfText stiPdfText = new StiPdfText(pdfPage);
			// The left side text gets the unit color and element font only for Left alignment.
			// Otherwise it stays a default, empty text.
			if (numberBox.ElementUnitAlignment == StiUnitAlignment.Left)
			{
				stiPdfText.TextColor = numberBox.UnitForeground;
				stiPdfText.LineSpacing = 2.0m;
				stiPdfText.Font = numberBox.ElementFont;
			}
			// The right side text is set up the same way, but only for Right alignment.
			StiPdfText stiPdfText2 = new StiPdfText(pdfPage);
			if (numberBox.ElementUnitAlignment == StiUnitAlignment.Right)
			{
				stiPdfText2.TextColor = numberBox.UnitForeground;
				stiPdfText2.LineSpacing = 2.0m;
				stiPdfText2.Font = numberBox.ElementFont;
			}
			// These margins depend on the currency label format, not the unit alignment. For
			// example, a Prefix label format sets the left text's margin even when the unit is
			// placed on the right.
			if (numberBox.ElementNumberType == StiNumberType.Currency && numberBox.ElementCurrency.Length > 0 && numberBox.Visible)
			{
				if (numberBox.ElementCurrencyLabelFormat == StiDisplayCurrencyAs.Prefix)
				{
					stiPdfText.Margin = new StiPadding(0m, 0m, 3m, 1m);
				}
				else if (numberBox.ElementCurrencyLabelFormat == StiDisplayCurrencyAs.Suffix)
				{
					stiPdfText2.Margin = new StiPadding(0m, 0m, 0m, 1m);
				}
			}
			// For unit labels, the margin follows the unit alignment instead.
			if (numberBox.UnitLabel.Length > 0 && numberBox.Visible)
			{
				if (numberBox.ElementUnitAlignment == StiUnitAlignment.Left)
				{
					stiPdfText.Margin = new StiPadding(0m, 0m, 3m, 1m);
				}
				else if (numberBox.ElementUnitAlignment == StiUnitAlignment.Right)
				{
					stiPdfText2.Margin = new StiPadding(0m, 0m, 0m, 1m);
				}
			}
			StiGridLayout stiGridLayout = new StiGridLayout(1, 3);
			stiGridLayout.ColumnStretchOptions = StiGridStretchOptions.StretchItemWithIndex(1);
			stiGridLayout.Add(stiPdfText, 0, 0, 1, 1);
			stiGridLayout.Add(stiPdfNumberBox, 0, 1, 1, 1);
			stiGridLayout.Add(stiPdfText2, 0, 2, 1, 1);
			// Passes the element's separator to the field so its formatting matches the text built
			// below.
			stiPdfNumberBox.ThousandSeparator = numberBox.ElementThousandSeparator.ToPdfThousandSeparator();
			// N format uses a group size of 3 and the element's decimal digit count clamped to
			// 0..10. With a comma group separator and 2 digits, 1234.5 becomes 1,234.50.
			NumberFormatInfo numberFormatInfo = StiNumberFormatHelper.GetNumberFormatInfo(numberBox.ElementThousandSeparator, new int[1] { 3 }, numberBox.ElementDecimalDigits.Clamp(0, 10));
			string formattedValue = string.Format(numberFormatInfo, "{0:N}", numberBox.Value);
			numbersText = formattedValue;
			// Non-currency numbers place the unit label by alignment. Left and Right write it into
			// a side text and keep the number bare; the other four join it to the formatted value,
			// so SuffixWithSpace with a kg label gives "1,234.50 kg". An alignment value outside
			// these six cases throws NotSupportedException.
			if (numberBox.ElementNumberType != StiNumberType.Currency && numberBox.UnitLabel.Length > 0 && numberBox.Visible)
			{
				switch (numberBox.ElementUnitAlignment)
				{
				case StiUnitAlignment.Left:
					stiPdfText.TextLetters = numberBox.UnitLabel;
					break;
				case StiUnitAlignment.Prefix:
					numbersText = numberBox.UnitLabel + formattedValue;
					break;
				case StiUnitAlignment.PrefixWithSpace:
					numbersText = numberBox.UnitLabel + " " + formattedValue;
					break;
				case StiUnitAlignment.Right:
					stiPdfText2.TextLetters = numberBox.UnitLabel;
					break;
				case StiUnitAlignment.Suffix:
					numbersText = formattedValue + numberBox.UnitLabel;
					break;
				case StiUnitAlignment.SuffixWithSpace:
					numbersText = formattedValue + " " + numberBox.UnitLabel;
					break;
				default:
					throw new NotSupportedException($"{"StiUnitAlignment"} \"{numberBox.ElementUnitAlignment}\" is not suppported. Was that case missed?");
				}
			}
			// For currency numbers, the label format chooses the text: Suffix uses the currency
			// string as stored, and Prefix uses StiPdfUtils.GetSymbol of it. The unit alignment
			// still decides where that text goes. Example: currency text EUR with Suffix format
			// and SuffixWithSpace alignment yields "1,234.50 EUR".
			if (numberBox.ElementNumberType == StiNumberType.Currency && numberBox.ElementCurrency.Length > 0 && numberBox.Visible)
			{
				switch (numberBox.ElementCurrencyLabelFormat)
				{
				case StiDisplayCurrencyAs.Suffix:
					switch (numberBox.ElementUnitAlignment)
					{
					case StiUnitAlignment.Left:
						stiPdfText.TextLetters = numberBox.ElementCurrency;
						break;
					case StiUnitAlignment.Prefix:
						stiPdfNumberBox.SuffixOrPrefixText = numberBox.ElementCurrency;
						numbersText = numberBox.ElementCurrency + formattedValue;
						break;
					case StiUnitAlignment.PrefixWithSpace:
						stiPdfNumberBox.SuffixOrPrefixText = numberBox.ElementCurrency;
						numbersText = numberBox.ElementCurrency + " " + formattedValue;
						break;
					case StiUnitAlignment.Right:
						stiPdfText2.TextLetters = numberBox.ElementCurrency;
						break;
					case StiUnitAlignment.Suffix:
						stiPdfNumberBox.SuffixOrPrefixText = numberBox.ElementCurrency;
						numbersText = formattedValue + numberBox.ElementCurrency;
						break;
					case StiUnitAlignment.SuffixWithSpace:
						stiPdfNumberBox.SuffixOrPrefixText = numberBox.ElementCurrency;
						numbersText = formattedValue + " " + numberBox.ElementCurrency;
						break;
					default:
						throw new NotSupportedException($"{"StiUnitAlignment"} \"{numberBox.ElementUnitAlignment}\" is not suppported. Was that case missed?");
					}
					break;
				case StiDisplayCurrencyAs.Prefix:
				{
					// The symbol is looked up once and reused by every alignment case below.
					string symbol = StiPdfUtils.GetSymbol(numberBox.ElementCurrency);
					switch (numberBox.ElementUnitAlignment)
					{
					case StiUnitAlignment.Left:
						stiPdfText.TextLetters = symbol;
						break;
					case StiUnitAlignment.Prefix:
						stiPdfNumberBox.SuffixOrPrefixText = symbol;
						numbersText = symbol + formattedValue;
						break;
					case StiUnitAlignment.PrefixWithSpace:
						stiPdfNumberBox.SuffixOrPrefixText = symbol;
						numbersText = symbol + " " + formattedValue;
						break;
					case StiUnitAlignment.Right:
						stiPdfText2.TextLetters = symbol;
						break;
					case StiUnitAlignment.Suffix:
						stiPdfNumberBox.SuffixOrPrefixText = symbol;
						numbersText = formattedValue + symbol;
						break;
					case StiUnitAlignment.SuffixWithSpace:
						stiPdfNumberBox.SuffixOrPrefixText = symbol;
						numbersText = formattedValue + " " + symbol;
						break;
					default:
						throw new NotSupportedException($"{"StiUnitAlignment"} \"{numberBox.ElementUnitAlignment}\" is not suppported. Was that case missed?");
					}
					break;
				}
				}
			}
			// Because && binds tighter than ||, Decimal numbers always receive the digit count and
			// value, while Currency numbers receive them only when visible.
			if (numberBox.ElementNumberType == StiNumberType.Decimal || numberBox.ElementNumberType == StiNumberType.Currency && numberBox.Visible)
			{
				stiPdfNumberBox.DecimalDigits = numberBox.ElementDecimalDigits;
				stiPdfNumberBox.DecimalValue = numberBox.Value;
			}
			// Replaces the raw text set at the start with the final decorated string.
			stiPdfNumberBox.Numbers = numbersText;
			return stiGridLayout;
		}
	}
}
