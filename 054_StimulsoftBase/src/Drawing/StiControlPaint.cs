namespace Stimulsoft.Base.Drawing
{
	/// <summary>
	/// Defines the theme used by Stimulsoft Designer and viewer components.
	/// </summary>
	public enum StiControlTheme
	{
        /// <summary>
        /// Uses the light visual theme.
        /// </summary>
		Light = 0, 

        /// <summary>
        /// Uses the dark visual theme.
        /// </summary>
		Dark = 1,
	}

    /// <summary>
    /// Represents a control that can refresh its colors for the current visual theme.
    /// </summary>
    public interface IStiVisualThemeControl
    {
        /// <summary>
        /// Refreshes control colors according to the active visual theme.
        /// </summary>
        void RefreshThemeColors();
    }
}
