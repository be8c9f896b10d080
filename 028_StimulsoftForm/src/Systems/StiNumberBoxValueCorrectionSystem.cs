/*
 * Clamps the Value of registered number boxes that have UseRange set, on every Update. Values mode
 * clamps to the parsed Minimum and Maximum, while Digits mode treats Maximum as a digit count and
 * clamps to that many nines on either side of zero.
 */
namespace Stimulsoft.Form.Systems;

using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using System.Collections.Generic;
using System.Linq;

internal class StiNumberBoxValueCorrectionSystem : IStiFormSystem
{
    private readonly List<StiNumberBoxElement> numberBoxCollection = [];

    #region IStiFormSystem

    public void Register(StiFormItem item)
    {
        if (item is StiNumberBoxElement numberBox)
            this.numberBoxCollection.Add(numberBox);
    }

    public void Forget(StiFormItem item)
    {
        if (item is StiNumberBoxElement numberBox)
            this.numberBoxCollection.Remove(numberBox);
    }

    public void Update(StiFormChangesQueue changes)
    {
        var items = this.numberBoxCollection.Where(numberBox => numberBox.UseRange);

        foreach (var item in items)
            item.Value = GetCorrectedValue(item.Value, item.RangeFormat, item.Minimum, item.Maximum);
    }

    #endregion

    private static decimal GetCorrectedValue(decimal oldValue, StiNumberRangeFormat rangeFormat, string min, string max)
    {
        var value = default(decimal);
        if (rangeFormat == StiNumberRangeFormat.Values)
        {
            var maxValid = decimal.TryParse(max, out var newMax);
            var minValid = decimal.TryParse(min, out var newMin);

            // Clamping happens only when both bounds parse and min is strictly below max. With min
            // 0 and max 100, a value of 150 becomes 100, while equal or unparsable bounds leave
            // the value as is.
            value = maxValid & minValid && newMin < newMax ?
                (oldValue < newMin ? newMin : oldValue > newMax ? newMax : oldValue) :
                oldValue;
        }
        else if (rangeFormat == StiNumberRangeFormat.Digits)
        {
            var digitsInput = decimal.TryParse(max, out var maxDigit);
            var maxString = "";

            // Caps the count at 10 digits, and the int cast below truncates a fractional count.
            if (maxDigit > 10)
                maxDigit = 10;

            for (var i = (int) maxDigit; i > 0; i--)
                maxString += "9";

            // With Maximum 3 the limit is 999, so 1500 becomes 999 and -1500 becomes -999. An
            // unparsable, zero or negative count builds no nines and keeps the value.
            if (digitsInput && maxString.Length > 0)
            {
                var newMax = System.Convert.ToDecimal(maxString);
                var newMin = System.Convert.ToDecimal($"-{maxString}");
                value = oldValue < newMin ? newMin : oldValue > newMax ? newMax : oldValue;
            }
            else
                value = oldValue;
        }

        return value;
    }
}
