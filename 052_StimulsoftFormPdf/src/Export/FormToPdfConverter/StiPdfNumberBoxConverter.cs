/*
 * Converts a number box element into a three-column PDF grid: an outside prefix text, the number
 * field, and an outside suffix text, with the middle column stretching. The field receives the
 * element's styling, range limits and thousand separator. The displayed number is then rebuilt as
 * a formatted string, with the unit label or currency placed either inside that string or in the
 * outer text cells, depending on the unit alignment. Currency settings are applied after the unit
 * label, so for a currency box they replace the field's prefix or suffix text. An unlisted unit
 * alignment throws when a label or currency has to be placed.
 */
using System;
using System.Drawing;

using Stimulsoft.Form.Pdf.Export.NumberBox;
using Stimulsoft.Form.Pdf.Export.Text;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Helpers;
using Stimulsoft.Form.Exceptions;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    internal class StiPdfNumberBoxConverter
    {
        /// <summary>
        /// Returns the grid rather than the field; the field is reached only through cell (0,1).
        /// </summary>
        internal static StiGridLayout ExportNumberBox(StiPdfPage pdfPage, StiNumberBoxElement numberBox)
        {
            // The raw ToString value is only a starting point; result is replaced by the formatted
            // text before the method ends.
            var result = numberBox.Value.ToString();

            StiPdfNumberBox valueBox = new StiPdfNumberBox(pdfPage);
            valueBox.Font = numberBox.Font;
            valueBox.Numbers = result;

            valueBox.DecimalNumbers = numberBox.Value;

            // Tooltip
            if (!string.IsNullOrEmpty(numberBox.Tooltip))
            {
                valueBox.IsTooltip = true;
                valueBox.ToolTipText = numberBox.Tooltip;
            }

            valueBox.Background = numberBox.BackgroundColor;
            valueBox.Foreground = numberBox.TextColor;
            valueBox.IsUnderLine = numberBox.Font.Underline;
            valueBox.BorderColor = numberBox.BorderColor;
            valueBox.ISReadOnly = numberBox.ReadOnly;
            valueBox.IsObligatory = numberBox.Required;
            valueBox.BorderWeight = numberBox.BorderWeight;
            valueBox.Name = numberBox.GetFullName();

            // For alignments other than Prefix and Suffix, the unit text goes into the field
            // itself. The Space variants ask for a gap between number and text, the SuffixInside
            // variants mark it as a suffix, and every other alignment reaching the else branch is
            // treated as a prefix.
            if (numberBox.UnitAlignment != StiUnitAlignment.Prefix &&
                numberBox.UnitAlignment != StiUnitAlignment.Suffix)
            {
                if (numberBox.UnitAlignment == StiUnitAlignment.SuffixInsideSpace ||
                    numberBox.UnitAlignment == StiUnitAlignment.PrefixInsideSpace)
                {
                    valueBox.IsSuffixOrPrefixNeedSpace = true;
                }
                if (numberBox.UnitAlignment == StiUnitAlignment.SuffixInside ||
                    numberBox.UnitAlignment == StiUnitAlignment.SuffixInsideSpace)
                {
                    valueBox.SuffixOrPrefixText = numberBox.UnitLabel;
                    valueBox.IsSuffix = true;
                }
                else
                {
                    valueBox.SuffixOrPrefixText = numberBox.UnitLabel;
                    valueBox.IsPrefix = true;
                }
            }

            // Currency boxes repeat the same choice with the currency code, overwriting the unit
            // label just set as the field's prefix or suffix text.
            if (numberBox.NumberType == StiNumberType.Currency &&
                numberBox.UnitAlignment != StiUnitAlignment.Prefix &&
                numberBox.UnitAlignment != StiUnitAlignment.Suffix)
            {
                if (numberBox.UnitAlignment == StiUnitAlignment.SuffixInsideSpace ||
                    numberBox.UnitAlignment == StiUnitAlignment.PrefixInsideSpace)
                {
                    valueBox.IsSuffixOrPrefixNeedSpace = true;
                }
                if (numberBox.UnitAlignment == StiUnitAlignment.SuffixInside ||
                    numberBox.UnitAlignment == StiUnitAlignment.SuffixInsideSpace)
                {
                    valueBox.SuffixOrPrefixText = numberBox.Currency;
                    valueBox.IsSuffix = true;
                }
                else
                {
                    valueBox.SuffixOrPrefixText = numberBox.Currency;
                    valueBox.IsPrefix = true;
                }
            }

            // With Digits, Maximum is a digit-count limit; with Values, Minimum and Maximum bound
            // the value. In both cases UseRange decides whether the limit is active.
            if (numberBox.RangeFormat == StiNumberRangeFormat.Digits)
            {
                valueBox.ISMaxLength = numberBox.UseRange;
                valueBox.MaxLengthCount = numberBox.Maximum;
            }

            if(numberBox.RangeFormat == StiNumberRangeFormat.Values)
            {
                valueBox.IsMinMaxValues = numberBox.UseRange;
                valueBox.MinValue = Convert.ToDecimal(numberBox.Minimum);
                valueBox.MaxValue = Convert.ToDecimal(numberBox.Maximum);
            }

            valueBox.IsVisible = numberBox.Visible;
            valueBox.Margin = new StiPadding(0.0M, 0.0M, 0.0M, 0.0M);
            valueBox.VerticalAlignment = StiLayoutVerticalAlignment.Center;
            valueBox.TextAlignment = numberBox.ContentAlignment;

            // Both outer texts are always created and added so the grid keeps three cells. They
            // get font, color and line spacing only for the matching outside alignment and stay
            // empty otherwise.
            StiPdfText unitTextTop = new StiPdfText(pdfPage);

            if (numberBox.UnitAlignment == StiUnitAlignment.Prefix)
            {
                unitTextTop.TextColor = numberBox.UnitForeground;
                unitTextTop.LineSpacing = 2;
                unitTextTop.Font = numberBox.Font;
            }

            StiPdfText unitTextBottom = new StiPdfText(pdfPage);

            if (numberBox.UnitAlignment == StiUnitAlignment.Suffix)
            {
                unitTextBottom.TextColor = numberBox.UnitForeground;
                unitTextBottom.LineSpacing = 2;
                unitTextBottom.Font = numberBox.Font;
            }

            // For a visible currency box, Symbol format sets the left text's padding to (0, 0, 3,
            // 1) and Code format sets the right text's padding to (0, 0, 0, 1), whatever the unit
            // alignment.
            if (numberBox.NumberType == StiNumberType.Currency &&
                numberBox.Currency.Length > 0 &&
                numberBox.Visible)
            {
                if (numberBox.CurrencyLabelFormat == StiDisplayCurrencyAs.Symbol)
                {
                    unitTextTop.Margin = new StiPadding(0.0M, 0.0M, 3.0M, 1.0M);
                }
                else if (numberBox.CurrencyLabelFormat == StiDisplayCurrencyAs.Code)
                {
                    unitTextBottom.Margin = new StiPadding(0.0M, 0.0M, 0.0M, 1.0M);
                }
            }

            // A visible unit label sets the same paddings chosen by alignment, so for a box with
            // both currency and a unit label these run second and take effect.
            if (numberBox.UnitLabel.Length > 0 &&
                numberBox.Visible)
            {
                if (numberBox.UnitAlignment == StiUnitAlignment.Prefix)
                {
                    unitTextTop.Margin = new StiPadding(0.0M, 0.0M, 3.0M, 1.0M);
                }
                else if (numberBox.UnitAlignment == StiUnitAlignment.Suffix)
                {
                    unitTextBottom.Margin = new StiPadding(0.0M, 0.0M, 0.0M, 1.0M);
                }
            }

            StiGridLayout container = new StiGridLayout(1, 3);
            container.ColumnStretchOptions = StiGridStretchOptions.StretchItemWithIndex(1);

            container.Add(unitTextTop, 0, 0, 1, 1);
            container.Add(valueBox, 0, 1, 1, 1);
            container.Add(unitTextBottom, 0, 2, 1, 1);

            valueBox.ThousandSeparator =
                 StiPdfUtils.ToPdfThousandSeparator(numberBox.ThousandSeparator);

            // The group size is fixed at three digits, and the N format below renders the value
            // with that grouping and the clamped number of decimals.
            var numberFormatInfo = StiNumberFormatHelper.GetNumberFormatInfo(
                numberBox.ThousandSeparator,
                new[] { 3 },
                numberBox.DecimalDigits.Clamp(0, 10));

            string result2 = string.Format(numberFormatInfo, "{0:N}", numberBox.Value);
            result = result2;

            // For non-currency units, Prefix and Suffix fill the outer texts while the inside
            // variants concatenate with the formatted number. A unit of kg with SuffixInsideSpace
            // and formatted 12.50 gives "12.50 kg". An alignment not listed throws.
            if (numberBox.NumberType != StiNumberType.Currency &&
                numberBox.UnitLabel.Length > 0 &&
                numberBox.Visible)
            {
                switch (numberBox.UnitAlignment)
                {
                    case StiUnitAlignment.Prefix:
                        unitTextTop.TextLetters = numberBox.UnitLabel;
                        break;
                    case StiUnitAlignment.PrefixInside:
                        result = numberBox.UnitLabel + result2;
                        break;
                    case StiUnitAlignment.PrefixInsideSpace:
                        result = numberBox.UnitLabel + " " + result2;
                        break;
                    case StiUnitAlignment.Suffix:
                        unitTextBottom.TextLetters = numberBox.UnitLabel;
                        break;
                    case StiUnitAlignment.SuffixInside:
                        result = result2 + numberBox.UnitLabel;
                        break;
                    case StiUnitAlignment.SuffixInsideSpace:
                        result = result2 + " " + numberBox.UnitLabel;
                        break;
                    default:
                        throw StiException.MissedSwitchCase(numberBox.UnitAlignment);
                }
            }

            // Symbol format converts the code with GetSymbol first, while Code format uses it as
            // is. For inside alignments the text is both concatenated into result and set as the
            // field's prefix or suffix text: USD with PrefixInsideSpace and 12.50 gives "USD
            // 12.50". Other label formats leave result as the bare formatted number.
            if (numberBox.NumberType == StiNumberType.Currency &&
                numberBox.Currency.Length > 0 &&
                numberBox.Visible)
            {
                switch (numberBox.CurrencyLabelFormat)
                {
                    case StiDisplayCurrencyAs.Symbol:
                        {
                            string currencySymbol = StiPdfUtils.GetSymbol(numberBox.Currency);

                            switch (numberBox.UnitAlignment)
                            {
                                case StiUnitAlignment.Prefix:
                                    unitTextTop.TextLetters = currencySymbol;
                                    break;
                                case StiUnitAlignment.PrefixInside:
                                    {
                                        valueBox.SuffixOrPrefixText = currencySymbol;
                                        result = currencySymbol + result2;
                                    }
                                    break;
                                case StiUnitAlignment.PrefixInsideSpace:
                                    {
                                        valueBox.SuffixOrPrefixText = currencySymbol;
                                        result = currencySymbol + " " + result2;
                                    }
                                    break;
                                case StiUnitAlignment.Suffix:
                                    unitTextBottom.TextLetters = currencySymbol;
                                    break;
                                case StiUnitAlignment.SuffixInside:
                                    {
                                        valueBox.SuffixOrPrefixText = currencySymbol;
                                        result = result2 + currencySymbol;
                                    }
                                    break;
                                case StiUnitAlignment.SuffixInsideSpace:
                                    {
                                        valueBox.SuffixOrPrefixText = currencySymbol;
                                        result = result2 + " " + currencySymbol;
                                    }
                                    break;
                                default:
                                    throw StiException.MissedSwitchCase(numberBox.UnitAlignment);
                            }
                        }
                        break;
                    case StiDisplayCurrencyAs.Code:
                        switch (numberBox.UnitAlignment)
                        {
                            case StiUnitAlignment.Prefix:
                                unitTextTop.TextLetters = numberBox.Currency;
                                break;
                            case StiUnitAlignment.PrefixInside:
                                {
                                    valueBox.SuffixOrPrefixText = numberBox.Currency;
                                    result = numberBox.Currency + result2;
                                }
                                break;
                            case StiUnitAlignment.PrefixInsideSpace:
                                {
                                    valueBox.SuffixOrPrefixText = numberBox.Currency;
                                    result = numberBox.Currency + " " + result2;
                                }
                                break;
                            case StiUnitAlignment.Suffix:
                                unitTextBottom.TextLetters = numberBox.Currency;
                                break;
                            case StiUnitAlignment.SuffixInside:
                                {
                                    valueBox.SuffixOrPrefixText = numberBox.Currency;
                                    result = result2 + numberBox.Currency;
                                }
                                break;
                            case StiUnitAlignment.SuffixInsideSpace:
                                {
                                    valueBox.SuffixOrPrefixText = numberBox.Currency;
                                    result = result2 + " " + numberBox.Currency;
                                }
                                break;
                            default:
                                throw StiException.MissedSwitchCase(numberBox.UnitAlignment);
                        }
                        break;
                }
            }

            // Because && binds tighter than ||, this reads as Decimal, or Currency and visible;
            // only then do the decimal digits and value go to the field.
            if (numberBox.NumberType == StiNumberType.Decimal ||
                numberBox.NumberType == StiNumberType.Currency &&
                numberBox.Visible)
            {
                valueBox.DecimalDigits = numberBox.DecimalDigits;
                valueBox.DecimalValue = numberBox.Value;
            }

            // Numbers ends as the formatted text with any inside label or currency, replacing the
            // raw string set earlier.
            valueBox.Numbers = result;
            return container;
        }
    }
}
