/*
 * Image theme choice for WPF: default, light, dark, or all.
 */
namespace Stimulsoft.Base;

public enum StiWpfImageTheme
{
    Default,
    Light,
    Dark,
    All
}
