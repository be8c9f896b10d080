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
        CodeForm = Page,

        /// <summary>
        /// A context tool of the report's banded pages: the band and text switches (keep together, print
        /// if empty, start new page, grow to height, word wrap, only text, hide zeros).
        /// </summary>
        Full = Page,

        /// <summary>
        /// A context tool of what the report's pages show in the viewer: the interaction of a component.
        /// </summary>
        Viewer = Page,

        /// <summary>
        /// A context tool of every page kind: copy, cut, paste, delete, order, properties and select all
        /// (the older tools named All).
        /// </summary>
        ReportOrPage = All,

        /// <summary>
        /// A context tool of the report's pages that works on a table's cells (join, insert and delete rows
        /// and columns); it shows only for cells of a table.
        /// </summary>
        Dictionary = Page,

        /// <summary>
        /// A context tool of several selected components on any page kind (the same size of the
        /// selection, as the older align tool named All).
        /// </summary>
        Layout = All,

        /// <summary>
        /// A context tool of one component of a report page (its designer, as the older design tool named
        /// Page).
        /// </summary>
        Component = Page,

        /// <summary>
        /// A context tool of the texts of a report page (clear content).
        /// </summary>
        Components = Page,

        /// <summary>
        /// A context tool of the report's pages (the tools of conditions and formats of texts).
        /// </summary>
        Report = Page,

        /// <summary>
        /// A context tool shown as a button of the context menu's top panel, on any page kind (copy, cut,
        /// paste, delete, order, pages, properties, select all).
        /// </summary>
        TopPanel = All,

        /// <summary>
        /// A context tool of the texts of a report page (the V2 designer's clear content and design tools).
        /// </summary>
        PrintLandscape = Page,

        /// <summary>
        /// A context tool of several selected components of any page kind (the V2 designer's align tool).
        /// </summary>
        MobileLandscape = All,

        /// <summary>
        /// A context tool of several selected components of any page kind (the SL designer's copy, cut, delete).
        /// </summary>
        MultiSelectedComponents = All,

        /// <summary>
        /// A context tool of the report's pages that works on a table (the V2 designer's table tool).
        /// </summary>
        Table = Page,

        /// <summary>
        /// A context tool of a component of any page kind (the V3 designer's delete, paste, select all, order,
        /// properties and size tools).
        /// </summary>
        Object = All,

        /// <summary>
        /// A context tool of one component of a report page (the V3 designer's design, interaction and clear
        /// content tools).
        /// </summary>
        Blank = Page,

        /// <summary>
        /// A context tool of the report's pages that the V2 designer's context menu shows (copy, cut, paste,
        /// delete, order, select all).
        /// </summary>
        ContextMenu = Page
	}
}
