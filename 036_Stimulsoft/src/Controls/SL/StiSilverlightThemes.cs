namespace Stimulsoft
{
    /// <summary>The themes of the Silverlight controls (their dictionaries are Themes/&lt;name&gt;Theme.xaml); in the namespace
    /// that all its callers see (the controls, the SL helpers, the designer's host page).</summary>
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
