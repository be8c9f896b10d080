using System;

namespace Stimulsoft.Report.Components
{
    [Flags]
	public enum StiPageType
	{
        Form = 1,
        Page = 2,
        Dashboard = 4,
        Screen = 8,
        All = 15,

        /// <summary>
        /// A dialog form (another name of Form).
        /// </summary>
        DialogForm = Form,

        /// <summary>
        /// A page of the report, the kind the designer takes when a page is no form, screen or dashboard (another
        /// name of Page).
        /// </summary>
        CodeForm = Page
	}
}
