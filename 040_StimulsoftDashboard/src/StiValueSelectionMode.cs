namespace Stimulsoft.Dashboard
{
    // Specifies the selection mode of the value in the Slider component.
    public enum StiValueSelectionMode
    {
        // Specifies the selection of a single value.
        Single,

        // Specifies the selection of a value range.
        Range,

        // The names of the WPF number box slider's version.
        Value = Single,
        MinimumMaximum = Range
    }
}
