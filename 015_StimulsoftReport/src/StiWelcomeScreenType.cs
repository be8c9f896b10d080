#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiWelcomeScreenType
    {
        /// <summary>
        /// ShowWelcomeScreen is zero; the two blank options follow at one and two.
        /// </summary>
        ShowWelcomeScreen,

        BlankReport,

        BlankDashboard,

        /// <summary>
        /// The welcome screen now and then (the designer's StiWelcomeScreenHelper names it).
        /// </summary>
        Periodic
    }
}
