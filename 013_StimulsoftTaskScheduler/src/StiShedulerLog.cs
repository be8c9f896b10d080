/*
 * Collects scheduler log lines in memory and writes them to one file when Save is called. The file
 * path is fixed at construction from the key and the local time down to milliseconds. When the
 * engine runs in full trust, the file goes under the local application data folder. If building
 * that path or creating its folder throws, two simpler paths are tried in turn. Save ignores any
 * write failure.
 */
using System;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Report;

namespace Stimulsoft.TaskScheduler
{
    public sealed class StiShedulerLog
    {
        private string resultPath;
        /// <summary>
        /// Holds every line added so far; nothing reaches disk until Save.
        /// </summary>
        private StringBuilder builder = new StringBuilder();

        public StiShedulerLog(string key)
        {
            this.resultPath = GetSettingsPath(key);
        }

        private static string GetSettingsPath(string key)
        {
            var currentDate = DateTime.Now;
            // No parts are zero-padded, so a time of 9:05:03.007 contributes 9_5_3_7 to the name.
            var date = string.Format("{0}_{1}_{2}-{3}_{4}_{5}_{6}",
            	currentDate.Year,
            	currentDate.Month,
            	currentDate.Day,
            	currentDate.Hour,
            	currentDate.Minute,
            	currentDate.Second,
            	currentDate.Millisecond);
            
            var resultPath = string.Format("Stimulsoft{0}Sheduler{1}Logs{2}{3}_{4}.log",
            	System.IO.Path.DirectorySeparatorChar,
            	System.IO.Path.DirectorySeparatorChar,
            	System.IO.Path.DirectorySeparatorChar,
            	key,
            	date);
            
            var path = string.Empty;
            try
            {
				// Outside full trust the path stays relative to the current working directory and
				// no folder is created.
				if (StiOptions.Engine.FullTrust)
				{
					path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					if (path.Length > 0)
						resultPath = System.IO.Path.Combine(path, resultPath);
				}

                path = System.IO.Path.GetDirectoryName(resultPath);
                
                if (StiOptions.Engine.FullTrust && !String.IsNullOrWhiteSpace(path) && !System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);
            }
            catch
            {
                try
                {
                	// This fallback has no timestamp, so runs with the same key share one file and
                	// each Save replaces it.
                	resultPath = string.Format("Stimulsoft{0}Sheduler{1}Logs{2}{3}.log",
                    	System.IO.Path.DirectorySeparatorChar,
                    	System.IO.Path.DirectorySeparatorChar,
                    	System.IO.Path.DirectorySeparatorChar,
                    	key);
                	
                	path = string.Format("Stimulsoft{0}Sheduler{1}Logs",
                    	System.IO.Path.DirectorySeparatorChar,
                    	System.IO.Path.DirectorySeparatorChar);
                	
                    if (StiOptions.Engine.FullTrust && !System.IO.Directory.Exists(path))
                        System.IO.Directory.CreateDirectory(path);
                }
                catch
                {
                    // Last resort: a bare file named after the key in the working directory.
                    resultPath = key + ".log";
                }
            }
            
            return resultPath;
        }

        internal void Add(string text)
        {
            this.builder.AppendLine(text);
        }

        internal void AddEmpty()
        {
            this.builder.AppendLine();
        }

        public void Save()
        {
            try
            {
                // WriteAllText replaces any existing file at this path.
                System.IO.File.WriteAllText(this.resultPath, this.builder.ToString());
            }
            catch (Exception) { }
        }
    }
}
