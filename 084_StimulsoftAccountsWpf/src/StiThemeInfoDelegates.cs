/*
 * Declares a callback taking StiThemeInfoEventArgs and returning nothing.
 */
namespace Stimulsoft.Accounts.Wpf
{
    public delegate void StiThemeInfoHandler(StiThemeInfoEventArgs e);
}
