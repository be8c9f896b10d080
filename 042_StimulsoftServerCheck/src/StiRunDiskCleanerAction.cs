/*
 * Offers a "Clean" action that starts the system disk cleanup tool on the drive that holds the
 * common application data folder.
 */
namespace Stimulsoft.Server.Check
{
    public class StiRunDiskCleanerAction : StiServerCheckerAction
    {
        public override string Name
        {
            get
            {
                return "Clean";
            }
        }

        public override string Description
        {
            get
            {
                return "Run Disk Cleanup.";
            }
        }

        public override void Invoke(object element, string elementName)
        {
            base.Invoke(element, elementName);

            // Worked example: a folder of C:\ProgramData gives the root C:\, trimming the
            // backslash leaves C:, and the tool is started with the arguments "/d C:".
            var driveLetter = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            driveLetter = System.IO.Path.GetPathRoot(driveLetter);
            driveLetter = driveLetter.TrimEnd('\\');

            System.Diagnostics.Process.Start("cleanmgr", $"/d {driveLetter}");
        }
    }
}
