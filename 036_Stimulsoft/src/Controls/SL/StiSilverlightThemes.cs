namespace Stimulsoft.Controls.SL
{
    /// <summary>The themes of the Silverlight controls (their dictionaries are Themes/&lt;name&gt;Theme.xaml).</summary>
    public enum StiSilverlightThemes
    {
        DefaultTheme,
        Office2007Blue,
        Office2007Silver,
        Office2010Black,
        Office2010Blue,
        Office2010Silver
    }
}
