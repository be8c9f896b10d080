/*
 * Picks one of three JSON converter versions; ConverterV1 is the default value.
 */
namespace Stimulsoft.Base;

public enum StiJsonConverterVersion
{
    ConverterV1,
    ConverterV2,
    ConverterV3
}
