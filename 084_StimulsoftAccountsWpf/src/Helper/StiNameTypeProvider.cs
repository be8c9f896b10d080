/*
 * Exposes the full names of several types as strings. Each name comes from typeof at every access,
 * so renaming or moving a type keeps its string in step without editing literals.
 */
using Stimulsoft.Accounts.Wpf.Account;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Accounts.Wpf.Items;
using Stimulsoft.Accounts.Wpf.Items.Components;
using Stimulsoft.Base.Server;

namespace Stimulsoft.Accounts.Wpf.Helper
{
    internal class StiNameTypeProvider
    {
        public static string StiLoginMenuControlV2 => typeof(StiLoginMenuControlV2).FullName;
        public static string StiAccountControl => typeof(StiAccountControl).FullName;
        public static string StiCloudOpenControl => typeof(StiCloudOpenControl).FullName;
        public static string StiCloudSaveWindow => typeof(StiCloudSaveWindow).FullName;
        public static string StiAccountSettings => typeof(StiAccountSettings).FullName;
        public static string StiFormContainerHelper => typeof(StiFormContainerHelper).FullName;
    }
}
