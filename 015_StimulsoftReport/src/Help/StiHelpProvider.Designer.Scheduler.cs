namespace Stimulsoft.Report.Help
{
    public static partial class StiHelpProvider
    {
        public static partial class Designer
        {
            /// <summary>
            /// The topic of the task scheduler's job editor.
            /// </summary>
            public static string Schedular => "user-manual/designer_scheduler.htm";
        }
    }
}
