/*
 * Keeps a most-recent-first list of up to 15 file entries and stores it through StiSettings under
 * the "StiDesigner" section, in keys "RecentFile0" to "RecentFile14". Read rebuilds the list from
 * those keys, while Add moves or inserts an entry at the front and then calls Save, which rewrites
 * every slot. Remove and Add both save at once, so the stored settings follow each change. An
 * entry is either a cloud entry of three backslash-separated parts beginning with "cloud", or a
 * local path.
 */
using System;
using System.IO;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base;
using System.Collections.Generic;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.RecentFiles;

namespace ObtaFen.Native
{
	public sealed class StiRecentFileHelper
	{
		#region Fields
		/// <summary>
		/// Caps the list length after Add and sets how many setting keys Read and Save touch, so
		/// changing it changes which keys are used.
		/// </summary>
		public const int MaxCount = 15;

        public List<StiRecentFile> RecentFiles { get; } = new List<StiRecentFile>();
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating how many files in a list are on the moment.
        /// </summary>
        public int Count
		{
			get
			{
				return this.RecentFiles.Count;
			}
		}

		internal StiRecentFile Get(int index)
		{
			return this.RecentFiles[index];
		}
		#endregion

		#region Methods
		public void Read()
		{
			// Clearing first means a second Read replaces the list instead of appending
			// duplicates.
			this.RecentFiles.Clear();

            StiSettings.Load();
            for (var index = 0; index < MaxCount; index++)
            {
                var file = StiSettings.GetStr("StiDesigner", "RecentFile" + index, null);
                if (!string.IsNullOrEmpty(file))
                {
                    // For a cloud entry, the third part and the second part go into the
                    // constructor positions that Add fills with the display name and the tag.
                    // Local paths whose file is gone are dropped, so later entries move up and the
                    // slot gap is not kept.
                    var parts = file.Split('\\');
                    if (parts.Length == 3 && parts[0].Equals("cloud"))
                        this.RecentFiles.Add(new StiRecentFile(file, parts[2], parts[1]));

                    else if (File.Exists(file)) 
                        this.RecentFiles.Add(new StiRecentFile(file, Path.GetFileNameWithoutExtension(file), null));
                }
            }
		}

		public void Save()
		{
            StiSettings.Load();
            // All MaxCount slots are written, and those past the list are set to an empty string.
            // Read skips empty values, so removed entries do not come back.
            for (var index = 0; index < MaxCount; index++)
            {
                if (index < this.RecentFiles.Count)
                    StiSettings.Set("StiDesigner", "RecentFile" + index, this.RecentFiles[index].FileName);

                else
                    StiSettings.Set("StiDesigner", "RecentFile" + index, string.Empty);

            }

            StiSettings.Save();

        }

        internal void Remove(StiRecentFile file)
        {
            this.RecentFiles.Remove(file);
            // Saves even when the file was not in the list.
            this.Save();
        }

		public void Add(string file, object tag)
		{
			int index = -1;
			int currentIndex = 0;
            var fileParts = file.Split('\\');

            // Cloud entries match on the second part alone, so "cloud\k\B" replaces an earlier
            // "cloud\k\A". Local paths must be exactly equal strings.
            if (fileParts.Length == 3 && fileParts[0].Equals("cloud"))
            {
                var loadClient = fileParts[1];

                foreach (var recentFile in RecentFiles)
                {
                    var parts = recentFile.FileName.Split('\\');
                    if (parts.Length == 3 && parts[0].Equals("cloud") && loadClient == parts[1])
                    {
                        index = currentIndex;
                        break;
                    }
                    currentIndex++;
                }
            }
            else
            {
                foreach (var item in RecentFiles)
                {
                    if (item.FileName == file)
                    {
                        index = currentIndex;
                        break;
                    }
                    currentIndex++;
                }
            }

			// A new entry goes to the front, and a 16th item is dropped from the end. An existing
			// match is removed and re-inserted at the front with the new tag, so the count stays
			// the same.
			if (index == -1)
			{
				RecentFiles.Insert(0, new StiRecentFile(file, Path.GetFileNameWithoutExtension(file), tag));
				if (RecentFiles.Count > MaxCount)
				{
					RecentFiles.RemoveAt(MaxCount);
				}
			}
			else
			{
				RecentFiles.RemoveAt(index);
				RecentFiles.Insert(0, new StiRecentFile(file, Path.GetFileNameWithoutExtension(file), tag));
			}

			this.Save();
		}
        #endregion
    }
}
