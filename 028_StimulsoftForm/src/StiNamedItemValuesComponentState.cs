/*
 * Internal states idle, values pending to set, or values being requested. Idle is 0 and is the
 * default.
 */
namespace Stimulsoft.Form;

internal enum StiNamedItemValuesComponentState
{
    Idle,
    HasValuesToSet,
    RequestingValues,
}
