/*
 * Eleven members with implicit values 0 to 10, so inserting one renumbers those after it.
 */
namespace Stimulsoft.Base.Localization
{
    public enum StiCategorySource
    {
        PropertyCategory,
        PropertyMain,
        PropertyHatchStyle,
        Dashboard,
        Components,
        Default,
        Core,
        Internal,
        Local,
        Value,
        Wrapper
    }
}
