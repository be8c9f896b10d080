namespace Stimulsoft.App.Setup
{
    /// <summary>
    /// The scales of the setup's icons, from 100% to 800% in steps of 25%; the image file of each has the suffix "_x" and
    /// the scale (see StiSetupImages.GetScaleName).
    /// </summary>
    public enum StiWpfScaleIconID
    {
        x100,
        x125,
        x150,
        x175,
        x200,
        x225,
        x250,
        x275,
        x300,
        x325,
        x350,
        x375,
        x400,
        x425,
        x450,
        x475,
        x500,
        x525,
        x550,
        x575,
        x600,
        x625,
        x650,
        x675,
        x700,
        x725,
        x750,
        x775,
        x800
    }
}
