/*
 * Reads a named string value from the product's key under HKEY_LOCAL_MACHINE. It tries the .NET
 * registry view first, then the 32-bit and 64-bit views directly through Advapi32. GetValue
 * returns the first non-null result, or null if no lookup finds a string or anything throws.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Stimulsoft.Install
{
    public class Registry
    {
        /// <summary>
        /// The first lookup uses an as-cast, so a non-string value such as a DWORD gives null there
        /// and the search moves on to the next view.
        /// </summary>
        public static string GetValue(string name) 
        {
            try
            {
                string value = null;
                
                #region Try to read local machine value
                try
                {
                    // Any exception while opening or reading, such as denied access, is swallowed
                    // so the 32-bit and 64-bit lookups still run.
                    Microsoft.Win32.RegistryKey rs = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Stimulsoft\Stimulsoft Reports");
                    if (rs != null) 
                        value = rs.GetValue(name) as string;

                    if (value != null)
                        return value;
                }
                catch {}
                #endregion

                #region Try to read local machine value (registry WOW6432)
                string res = RegistryWOW6432.GetRegKey32(RegHive.HKEY_LOCAL_MACHINE, @"SOFTWARE\Stimulsoft\Stimulsoft Reports", name);
                if (res != null)
                    return res;
                #endregion

                #region Try to read local machine value (64-bit registry)
                // This result is returned as is, so null here means no view held the value.
                string res2 = RegistryWOW6432.GetRegKey64(RegHive.HKEY_LOCAL_MACHINE, @"SOFTWARE\Stimulsoft\Stimulsoft Reports", name);
                return res2;
                #endregion
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Predefined hive handles, given as the fixed pointer values the Win32 registry functions
        /// accept in place of an opened key.
        /// </summary>
        public static class RegHive
        {
            public static UIntPtr HKEY_LOCAL_MACHINE = (UIntPtr)(0x80000002u);
            public static UIntPtr HKEY_CURRENT_USER = (UIntPtr)(0x80000001u);
        }

        /// <summary>
        /// Access mask bits for RegOpenKeyEx. The WOW64 bits select the 32-bit or 64-bit registry
        /// view whatever the process's own bitness.
        /// </summary>
        public enum RegSAM
        {
            QueryValue = 0x0001,
            SetValue = 0x0002,
            CreateSubKey = 0x0004,
            EnumerateSubKeys = 0x0008,
            Notify = 0x0010,
            CreateLink = 0x0020,
            WOW64_32Key = 0x0200,
            WOW64_64Key = 0x0100,
            WOW64_Res = 0x0300,
            Read = 0x00020019,
            Write = 0x00020006,
            Execute = 0x00020019,
            AllAccess = 0x000f003f,
        }

        public static class RegistryWOW6432
        {
            [DllImport("Advapi32.dll")]
            static extern uint RegOpenKeyEx(UIntPtr hKey, string lpSubKey, uint ulOptions, int samDesired, out int phkResult);

            [DllImport("Advapi32.dll")]
            static extern uint RegCloseKey(int hKey);

            [DllImport("advapi32.dll")]
            public static extern int RegQueryValueEx(int hKey, string lpValueName, int lpReserved, ref uint lpType, System.Text.StringBuilder lpData, ref uint lpcbData);

            public static string GetRegKey64(UIntPtr inHive, string inKeyName, string inPropertyName)
            {
                return GetRegKey64(inHive, inKeyName, Registry.RegSAM.WOW64_64Key, inPropertyName);
            }

            /// <summary>
            /// Calls the shared worker with the 32-bit view flag, so the worker's name does not
            /// limit it to the 64-bit view.
            /// </summary>
            public static string GetRegKey32(UIntPtr inHive, string inKeyName, string inPropertyName)
            {
                return GetRegKey64(inHive, inKeyName, Registry.RegSAM.WOW64_32Key, inPropertyName);
            }

            public static String GetRegKey64(UIntPtr inHive, String inKeyName, Registry.RegSAM in32or64key, String inPropertyName)
            {
                int hkey = 0;
                try
                {
                    // Only query access is requested, combined with the view flag. Any nonzero
                    // result code means the key could not be opened and gives null.
                    uint lResult = RegOpenKeyEx(inHive, inKeyName, 0, (int)Registry.RegSAM.QueryValue | (int)in32or64key, out hkey);
                    if (0 != lResult) return null;

                    uint lpType = 0;
                    // lpcbData counts bytes, and the ANSI call uses one byte per character, so the
                    // size matches the 1024-character buffer. A longer value makes the query
                    // return a nonzero code and therefore null.
                    uint lpcbData = 1024;
                    StringBuilder AgeBuffer = new StringBuilder(1024);
                    int queryResult = RegQueryValueEx(hkey, inPropertyName, 0, ref lpType, AgeBuffer, ref lpcbData);
                    if (0 != queryResult) return null;

                    string data = AgeBuffer.ToString();
                    return data;
                }
                finally
                {
                    // Closes the key whenever it was opened, including on the null return after a
                    // failed query.
                    if (0 != hkey) RegCloseKey(hkey);
                }
            }
        }
    }
}
