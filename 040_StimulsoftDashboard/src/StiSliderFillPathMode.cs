namespace Stimulsoft.Dashboard
{
    // Specifies the mode for filling the path of the Slider component.
    public enum StiSliderFillPathMode
    {
        // Specifies a mode where the slider is in left position.   
        Left,

        // Specifies no mode.
        None,

        // Specifies a mode where the slider is between two values.   
        Between,

        // Specifies a mode where the slider is not between two values.   
        NotBetween,

        // Specifies a mode where the slider is in right position.   
        Right,

        // The names other versions give to the modes: the part from the start to the selection, the
        // selection itself (between the handles), the part after it, the parts outside the selection.
        FromSelection = Left,
        ToSelection = Between,
        Middle = Between,
        Target = Right,
        Center = NotBetween,
        WithFill = Between,
        WithoutFill = None,
        // The names of the WPF number box slider's version: the fill left of the value, between the handles,
        // right of the value (or of the second handle), outside the handles, and no fill.
        LeftValue = Left,
        RightValue = Between,
        MinMax = Right,
        MultiPart = NotBetween,
        MiddleValues = None,
        // The WPF date slider's names: from the left edge up to the handle, between the two handles.
        LeftToRight = Left,
        BetweenValues = Between,
        // The WPF number box slider's other names: between the handles, both parts outside them.
        Range = Between,
        All = NotBetween
    }
}
