namespace Stimulsoft.Controls.Wpf.Images
{
    /// <summary>
    /// The size of a scaled icon set: the icon's width and height in percent of its base size (W100_H100 the base
    /// size, W200_H200 twice it), in steps of 25.
    /// </summary>
    public enum StiWpfScaleIconID
    {
        W100_H100,
        W125_H125,
        W150_H150,
        W175_H175,
        W200_H200,
        W225_H225,
        W250_H250,
        W275_H275,
        W300_H300,
        W325_H325,
        W350_H350,
        W375_H375,
        W400_H400,
        W425_H425,
        W450_H450,
        W475_H475,
        W500_H500,
        W525_H525,
        W550_H550,
        W575_H575,
        W600_H600,
        W625_H625,
        W650_H650,
        W675_H675,
        W700_H700,
        W725_H725,
        W750_H750,
        W775_H775,
        W800_H800
    }
}
