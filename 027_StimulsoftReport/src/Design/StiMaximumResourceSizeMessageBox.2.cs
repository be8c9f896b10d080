/*
 * Asks a Yes/No question when a file is larger than the configured report resource maximum, and
 * returns false only if the user answers No.
 */
#region Using directives

using System.IO;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;



#endregion

namespace Stimulsoft.Report.Design
{
	public static class StiMaximumResourceSizeMessageBox
	{
		public static bool Check(Form owner, string file)
		{
            FileInfo fi = new FileInfo(file);
			// FileInfo.Length is in bytes and throws FileNotFoundException for a missing file.
			if (fi.Length > StiOptions.Engine.ReportResources.MaximumSize)
			{
				var result = MessageBox.Show(owner, Loc.Get("Notices", "MessageMaximumFileSizeExceeded"), 
                    StiOptions.Designer.GetDesignerTitle(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (result == DialogResult.No) return false;
			}

			return true;
		}
	}
}
