/*
 * Seven categories with implicit values 0 to 6; Events is 0.
 */
namespace Stimulsoft.Base.Localization
{
    public enum StiPropCategoryID
    {
        Events,
        Content,
        Behavior,
        Appearance,
        Layout,
        Design,
        Parameters
    }
}
