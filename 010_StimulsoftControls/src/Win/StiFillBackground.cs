namespace Stimulsoft.Controls.Win
{
    /// <summary>
    /// The fill of a StiCloudTabulatorPage: none (its BackColor) or the background of the controls.
    /// </summary>
    public enum StiFillBackground
    {
        None = 0,
        Control = 1
    }
}
