namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Ten older themes come first, so Office2013 themes are 10 higher than in StiDesignerTheme.
    /// For example, DarkGrayGreen is 26 here but 16 there. Match themes by name, not by number.
    /// </summary>
    public enum StiViewerTheme
    {
        SimpleGray,
        WindowsXP,
        Windows7,
        Office2003,
        Office2007Blue,
        Office2007Black,
        Office2007Silver,
        Office2010Blue,
        Office2010Black,
        Office2010Silver,
        Office2013WhiteBlue,
        Office2013WhiteCarmine,
        Office2013WhiteGreen,
        Office2013WhiteOrange,
        Office2013WhitePurple,
        Office2013WhiteTeal,
        Office2013WhiteViolet,
        Office2013LightGrayBlue,
        Office2013LightGrayCarmine,
        Office2013LightGrayGreen,
        Office2013LightGrayOrange,
        Office2013LightGrayPurple,
        Office2013LightGrayTeal,
        Office2013LightGrayViolet,
        Office2013DarkGrayBlue,
        Office2013DarkGrayCarmine,
        Office2013DarkGrayGreen,
        Office2013DarkGrayOrange,
        Office2013DarkGrayPurple,
        Office2013DarkGrayTeal,
        Office2013DarkGrayViolet,
        Office2013VeryDarkGrayBlue,
        Office2013VeryDarkGrayCarmine,
        Office2013VeryDarkGrayGreen,
        Office2013VeryDarkGrayOrange,
        Office2013VeryDarkGrayPurple,
        Office2013VeryDarkGrayTeal,
        Office2013VeryDarkGrayViolet
    }
}
