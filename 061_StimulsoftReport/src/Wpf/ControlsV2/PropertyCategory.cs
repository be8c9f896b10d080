namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Names of the categories under which the properties of the V2 controls are shown
    /// ([Category] of their properties).
    /// </summary>
    internal static class PropertyCategory
    {
        public const string Appearance = "Appearance";
        public const string Behavior = "Behavior";
        public const string Content = "Content";
    }
}
