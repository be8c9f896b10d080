/*
 * Reports handedness from the current user's MenuDropAlignment registry value, which is read again
 * on every access; only a value whose text is "1" counts as right-handed.
 */
using Microsoft.Win32;

namespace Stimulsoft.Report.Design
{
    public static class StiLeftRightHandedHelper
    {

        public static bool IsLeftHanded => !IsRightHanded;

        public static bool IsRightHanded
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Windows"))
                {
                    // A missing key or value counts as left-handed.
                    if (key == null)
                        return false;

                    var value = key.GetValue("MenuDropAlignment");

                    if (value == null)
                        return false;

                    return value.ToString() == "1";
                }
            }
        }
    }
}
