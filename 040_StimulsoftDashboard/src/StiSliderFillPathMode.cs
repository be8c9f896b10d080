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
        WithoutFill = None
    }
}
