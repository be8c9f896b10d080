namespace Stimulsoft.Form
{
    /// <summary>
    /// The order of themes in components.
    /// </summary>
    public enum StiThemes
    {
        /// <summary>
        /// Light is 0 and so is the default value.
        /// </summary>
        Light,

        Dark
    }
}
