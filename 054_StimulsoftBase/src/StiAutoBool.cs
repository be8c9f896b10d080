/*
 * A three-way choice: Auto, or an explicit True or False.
 */
namespace Stimulsoft.Base;

public enum StiAutoBool
{
    Auto,
    True,
    False
}
