/*
 * Holds one settable auto-property, ShowSignUp, which starts true.
 */
using System.ComponentModel;

namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        public partial class LoginUi
        {
            [DefaultValue(true)]
            public static bool ShowSignUp { get; set; } = true;
        }
    }
}
