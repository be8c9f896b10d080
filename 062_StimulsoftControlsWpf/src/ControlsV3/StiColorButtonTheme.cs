/*
 * Holds only a settable Name string for a color button theme.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3;

public sealed class StiColorButtonTheme
{
    #region Properties
    public string Name { get; set; }
    #endregion
}
