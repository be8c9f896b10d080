/*
 * Two members: None is 0 and the default, and Parameter is 1.
 */
namespace Stimulsoft.Controls.Wpf.Designer;

public enum StiParameterItemImage
{
    None,
    Parameter,
}
