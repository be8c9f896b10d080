namespace Stimulsoft.Designer.Forms.Settings
{
    /// <summary>
    /// The forms designer's settings (the window's place and size), kept in the settings file of the base layer.
    /// </summary>
    internal static class StiSettingsManager
    {
        internal static StiFormDesignerSettings Settings { get; } = new StiFormDesignerSettings();
    }
}
