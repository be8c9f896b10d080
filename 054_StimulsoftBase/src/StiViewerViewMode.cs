/*
 * Page layout of a viewer: one page, continuous, or several pages.
 */
namespace Stimulsoft.Base;

public enum StiViewerViewMode
{
    SinglePage,
    Continuous,
    MultiplePages
}
