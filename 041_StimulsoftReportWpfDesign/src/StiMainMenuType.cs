namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Describes the type of the main menu in the designer. 
    /// </summary>
    public enum StiMainMenuType
    {
        /// <summary>
        /// The standard main menu.
        /// </summary>
        Standard,
        /// <summary>
        /// The enhanced main menu.
        /// </summary>
        Enhanced
    }
}
