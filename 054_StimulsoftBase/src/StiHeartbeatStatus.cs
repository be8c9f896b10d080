/*
 * Internal heartbeat status with three members; Ok comes first, so it is the default value.
 */
namespace Stimulsoft.Base;

internal enum StiHeartbeatStatus
{
    Ok,
    Rd,
    Ld
}
