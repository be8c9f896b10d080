namespace Stimulsoft.Report.Help
{
    public static partial class StiHelpProvider
    {
        public static partial class Designer
        {
            /// <summary>
            /// The topic of the cloud's share window.
            /// </summary>
            public static string Share => "user-manual/designer_share.htm";
        }
    }
}
