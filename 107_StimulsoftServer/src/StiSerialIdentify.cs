/*
 * Produces and checks an identifier for the current host by trying three sources in a fixed order:
 * the Windows SID of the current account, MD5 hashes of non-USB disk drive serial numbers, and the
 * machine name. Get returns the first source that yields a value. Exists reports a match against
 * any of the three. Both run under one shared lock, so the disk list is filled only once. Failures
 * in any source become null or an empty list instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Security.Principal;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;

namespace Stimulsoft.Server
{
    public class StiSerialIdentify
    {
        private static object lockObject = new object();

        #region Public

        public static bool Exists(string serialNumber)
        {
            lock (lockObject)
            {
                if (WindowsUser.Exists(serialNumber))
                    return true;

                if (DiskDrive.Exists(serialNumber))
                    return true;

                return Machine.Exists(serialNumber);
            }
        }

        public static string Get()
        {
            lock (lockObject)
            {
                var n = WindowsUser.Get();
                if (n != null)
                    return n;

                n = DiskDrive.Get();
                if (n != null)
                    return n;

                return Machine.Get();
            }
        }

        #endregion

        #region Identify

        private static class DiskDrive
        {
            /// <summary>
            /// Filled by the first FetchAll and reused for the rest of the process, even when a
            /// failed query left it empty.
            /// </summary>
            private static List<string> serialNumbers;

            internal static List<string> FetchAll()
            {
                if (serialNumbers != null)
                    return serialNumbers;

                var list = new List<string>();

                try
                {
                    var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
                    foreach (var disk in searcher.Get())
                    {
                        // Drives with no interface type or a USB interface are left out, so
                        // plugging in removable drives does not change the result.
                        if (disk["InterfaceType"] == null || disk["InterfaceType"].ToString() == "USB")
                            continue;

                        try
                        {
                            var sn = disk["SerialNumber"]?.ToString();

                            if (string.IsNullOrWhiteSpace(sn))
                                continue;

                            // Only hashes are stored, so Exists must be given the hashed value,
                            // not the raw serial.
                            list.Add(StiCryptHelper.MD5(sn));
                        }
                        catch { }
                    }
                }
                catch (Exception e)
                {
                    // A query failure is logged, and whatever was collected before it is still
                    // cached.
                    StiLog.WriteException(e);
                }

                serialNumbers = list;
                return list;
            }

            internal static string Get()
            {
                try
                {
                    var list = FetchAll();

                    // The list holds only non-blank hashes, so this returns its first entry, or
                    // null when no drive qualified.
                    return list?.Count > 0 ? list.FirstOrDefault(n => !string.IsNullOrWhiteSpace(n)) : null;
                }
                catch (Exception e)
                {
                    StiLog.WriteException(e);
                    return null;
                }
            }

            internal static bool Exists(string serialNumber)
            {
                var list = FetchAll();
                return list?.Contains(serialNumber) ?? false;
            }
        }

        private static class Machine
        {
            internal static string Get()
            {
                try
                {
                    return Environment.MachineName;
                }
                catch
                {
                    return null;
                }
            }

            internal static bool Exists(string serialNumber)
            {
                // Plain string equality. When the name can't be read, Get returns null, and a null
                // argument then matches.
                return serialNumber == Get();
            }
        }

        private static class WindowsUser
        {
            internal static string Get()
            {
                try
                {
                    var identity = WindowsIdentity.GetCurrent();
                    if (identity == null)
                        return null;

                    var sid = identity.User;
                    if (sid == null)
                        return null;

                    // Returns the SID in its string form; any failure while reading the identity
                    // gives null.
                    return sid.Value;
                }
                catch
                {
                    return null;
                }
            }

            internal static bool Exists(string serialNumber)
            {
                return serialNumber == Get();
            }
        }

        #endregion
    }
}
