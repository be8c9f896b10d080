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
        Right
    }
}
