/*
 * Three font choices: System, English and Localization.
 */
namespace Stimulsoft.Base;

public enum StiFontName
{
    System,
    English,
    Localization
}
