/*
 * Three global button kinds, numbered explicitly from 0 to 2.
 */
namespace Stimulsoft.Server.Objects.DraleBex.Html
{
    public enum StiGlobalButtonType
    {
        Stop = 0,

        Skip = 1,
        NewChat = 2
    }
}
