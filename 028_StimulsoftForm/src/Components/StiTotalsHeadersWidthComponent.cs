using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components;

/// <summary>
/// This component serves as a wrapper around the decimal value, used to describe the original width
/// of the left and right headers of the signature control. This class limits the minimum and maximum
/// values of the width in accordance with the specifications of signature type checking mechanisms.
/// </summary>
internal sealed class StiTotalsHeadersWidthComponent : StiClampedValueBaseComponent<decimal>
{
    /// <summary>
    /// Throws ArgumentException if minValue exceeds maxValue. The default is clamped, so 5 with the
    /// range 10..50 starts at 10.
    /// </summary>
    public StiTotalsHeadersWidthComponent(decimal minValue, decimal maxValue, decimal defaultValue) 
        : base(minValue, maxValue, defaultValue) { }
}
