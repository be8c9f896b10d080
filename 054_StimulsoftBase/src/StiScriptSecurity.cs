/*
 * Two script access levels; SafeMode comes first, so it is the default value.
 */
namespace Stimulsoft.Base;

public enum StiScriptSecurity
{
    SafeMode,
    FullAccess
}
