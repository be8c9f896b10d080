/*
 * Names six authorization panels; the converter below makes Json.NET write member names, so
 * renaming one changes its JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Accounts.Wpf
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiAuthorizationPanel
    {
        Login,

        SignUp,

        ForgotPassword,

        Settings,

        EnterPassword,

        ActivationByEmail
    }
}
