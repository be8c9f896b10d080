/*
 * Measures and clears a Stimulsoft/WebView2 folder as one entry of the restore-defaults form.
 * GetPath builds the folder path, placing it under local application data only when full trust is
 * set, and creates the folder; Do totals its file sizes into fullSize; Init shows a panel only for
 * a nonzero total; ProcessClear deletes the folder and resets the label.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Design.Images;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Stimulsoft.Report.Design.Options.CacheItem
{
	internal sealed class StiBlocklyLogsRestoreDefaultCacheItem : StiRestoreDefaultCacheItem
    {
        #region Methods
        protected override Image GetImage()
		{
		    return StiReportDesignImages.Actions.RestoreDefaultBlockly(Base.StiImageSize.Small, true);
		}

		protected override string GetPath()
        {
            try
            {
                // Without full trust this relative path resolves against the current working
                // directory.
                string path = $"Stimulsoft{Path.DirectorySeparatorChar}WebView2";

                if (StiBaseOptions.FullTrust)
                {
                    string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (!string.IsNullOrEmpty(folder))
                        path = Path.Combine(folder, path);
                }

                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                return path;
            }
            catch
            {
                // Any failure, such as denied access, yields null, which Do treats as nothing to
                // measure.
                return null;
            }
        }

        protected override void Do()
		{
            string path = GetPath();
            if (path == null) return;

		    DirectoryInfo directory = new DirectoryInfo(path);
		    // AllDirectories makes files in nested folders count toward the total.
		    FileInfo[] files = directory.GetFiles("*.*", SearchOption.AllDirectories);

		    foreach (FileInfo file in files)
                fullSize += file.Length;
		}

		public override int Init(Control parent)
		{
		    // An empty or missing folder creates no panel and returns 0.
		    if (fullSize == 0) return 0;

		    CreateDefaultPanel(parent, "Blockly: " + GetSize(fullSize), true);

			return this.panel.Bottom;
		}

        protected override void ProcessClear()
		{
            // The button is never re-enabled here, even when deletion fails.
            this.buttonClear.Enabled = false;
			try
			{
                var path = GetPath();
			    if (Directory.Exists(path))
			        Directory.Delete(path, true);

                // Do recreates the folder through GetPath but adds to fullSize rather than
                // replacing it, so the total is reset next.
                Do();
                fullSize = 0;

                this.labelName.Text = "Blockly: " + GetSize(fullSize);
			}
			catch
			{
			}
		}
		#endregion

		#region Constructors
		public StiBlocklyLogsRestoreDefaultCacheItem(StiRestoreDefaultForm form) : base(form)
		{
		}
		#endregion
	}
}
