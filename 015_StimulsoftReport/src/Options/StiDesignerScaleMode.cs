namespace Stimulsoft.Report.Options
{
    /// <summary>
    /// How the designer program scales its windows on screens of high DPI
    /// (StiOptions.Designer.DesignerScale, read by the designer's start).
    /// </summary>
    public enum StiDesignerScaleMode
    {
        /// <summary>
        /// The program is aware of the DPI of each monitor and scales itself; the value of an unset field.
        /// </summary>
        Auto,

        /// <summary>
        /// Windows stretches the program's windows as bitmaps.
        /// </summary>
        Bitmap,

        /// <summary>
        /// No scaling: the windows keep their size at 100%.
        /// </summary>
        Scaling100,
    }
}
