/*
 * Installs two versions of a data-provider assembly, 4.1 and then 4.3, into the global assembly
 * cache. Each file is first looked for in the working directory, then in its wkcsetup subfolder.
 * Each is copied under one shared name into a fresh temp folder and installed from there. The 4.3
 * install runs only after 4.1 is confirmed in the cache. Otherwise a message names the file that
 * failed, and the temp folder's removal is always attempted.
 */
using System;
using System.IO;
using System.Reflection;
using System.EnterpriseServices.Internal;

namespace RegisterPSQL
{
    class Program
    {
        static void Main(string[] args)
        {
            string path = Directory.GetCurrentDirectory();
            // The minutes, seconds and milliseconds suffix, e.g. "0512345", gives each run its own
            // folder.
            string tempPath = @"C:\mfserver\Temp" + DateTime.Now.ToString("mmssfff");
            string tempFileName = tempPath + @"\Pervasive.Data.SqlClient.dll";
            string filename = path + @"\Pervasive.Data.SqlClient41.dll";
            string filename43 = path + @"\Pervasive.Data.SqlClient43.dll";
            // Inserting before the last backslash turns dir\file into dir\wkcsetup\file.
            if (!File.Exists(filename) && File.Exists(filename.Insert(filename.LastIndexOf(@"\"), @"\wkcsetup")))
                filename = filename.Insert(filename.LastIndexOf(@"\"), @"\wkcsetup");
            if (!File.Exists(filename43) && File.Exists(filename43.Insert(filename43.LastIndexOf(@"\"), @"\wkcsetup")))
                filename43 = filename43.Insert(filename43.LastIndexOf(@"\"), @"\wkcsetup");

            // Set once 4.1 is confirmed, so failure messages name the 4.3 file instead.
            bool flag = false;
            try
            {
                Directory.CreateDirectory(tempPath);
                Publish publish = new Publish();
                
                File.Copy(filename, tempFileName, true);
                publish.GacInstall(tempFileName);
                if (Assembly.LoadFile(filename).GlobalAssemblyCache)
                {
                    flag = true;
                    // Overwrites the 4.1 copy, since both versions use the same temp name.
                    File.Copy(filename43, tempFileName, true);
                    publish.GacInstall(tempFileName);
                    if (Assembly.LoadFile(filename43).GlobalAssemblyCache)
                    {
                        Console.WriteLine("Pervasive.Data.SqlClient.dll v4.1 und v4.3 registriert");
                        return;
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                Console.WriteLine("Fehler beim Registrieren von " + ((flag) ? filename43.Substring(filename43.LastIndexOf(@"\")+1) : filename.Substring(filename.LastIndexOf(@"\")+1)));
                return;
            }
            finally
            {
                try
                {
                    // Errors are swallowed so cleanup cannot replace the reported outcome.
                    Directory.Delete(tempPath, true);
                }
                catch { }
            }

            // Reached when no exception occurred but an assembly did not report being in the
            // cache.
            Console.WriteLine("Fehler beim Registrieren von " + ((flag) ? filename43.Substring(filename43.LastIndexOf(@"\") + 1) : filename.Substring(filename.LastIndexOf(@"\") + 1)) + " (evt. fehlende Benutzerberechtigung)");
        }
    }
}
