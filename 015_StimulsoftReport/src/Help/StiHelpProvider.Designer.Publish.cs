namespace Stimulsoft.Report.Help
{
    public static partial class StiHelpProvider
    {
        public static partial class Designer
        {
            /// <summary>
            /// The topic of the publish window.
            /// </summary>
            public static string Publish => "user-manual/designer_publish.htm";
        }
    }
}
