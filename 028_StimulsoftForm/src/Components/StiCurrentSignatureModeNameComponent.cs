using Stimulsoft.Form.Components.Base;

namespace Stimulsoft.Form.Components;

/// <summary>
/// This component serves to monitor and retrieve the name of the current signature type value.
/// </summary>
/// <remarks>
/// The design of <see cref="StiCurrentSignatureModeNameComponent"/> is necessary because the type of
/// <see cref="StiSignatureCheckBoxItem.CurrentSignatureMode"/> is different from those options
/// that are supported by Designer. For this reason, the only available way to monitor and obtain
/// the current <see cref="StiSignatureCheckBoxItem.CurrentSignatureMode"/> value is
/// to use this component.
/// </remarks>
internal class StiCurrentSignatureModeNameComponent : StiEquatableValueComponent<string>
{
    /// <summary>
    /// The name is held as a string, so it goes through the same equality check and change
    /// reporting as other string values.
    /// </summary>
    internal StiCurrentSignatureModeNameComponent(string defaultValue) : base(defaultValue) { }
}
