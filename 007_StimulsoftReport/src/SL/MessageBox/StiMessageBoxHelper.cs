namespace Stimulsoft.Report.SL.MessageBox
{
    /// <summary>
    /// Gives a new SL message box.
    /// </summary>
    public static class StiMessageBoxHelper
    {
        public static IStiMessageBox GetMessageBox()
        {
            return new StiMessageBox();
        }
    }
}
