/*
 * Supplies the sample data that the page's load handler registers with the report under the name
 * "Data". Creating a DemoData fills its list with exactly one ContentItem, which carries ten fixed
 * paragraphs of text. ContentItem is a plain holder: each TextN property reads and writes its own
 * private field, with no checks and no link between the ten values. Nothing is loaded from
 * outside, so every new DemoData holds the same content, and callers can still swap the list or
 * change any item afterwards.
 */
using System.Collections.Generic;


namespace StimulsoftApp
{
    /// <summary>
    /// Outer data object. A fresh instance always exposes a list of count 1, and any code reading
    /// ContentItems sees that single item unless a caller has added to or replaced the list.
    /// </summary>
    public class DemoData
    {
        /// <summary>
        /// Plain pass-through to the backing field. The setter replaces the whole list, so the item
        /// added by the constructor is dropped when a caller assigns a new list, and nothing stops
        /// a null assignment.
        /// </summary>
        public List<ContentItem> ContentItems
        {
            get { return contentItems; }
            set { contentItems = value; }
        }
        /// <summary>
        /// Initialised inline so the list exists before the constructor body runs. The Add call in
        /// the constructor depends on this; without the initializer it would throw a
        /// NullReferenceException.
        /// </summary>
        private List<ContentItem> contentItems = new List<ContentItem>();

        /// <summary>
        /// Adds one item whose ten constructor arguments map to Text1 through Text10 by position.
        /// For example, the first paragraph becomes Text1 and the last becomes Text10, so
        /// reordering the arguments changes what each property returns.
        /// </summary>
        public DemoData()
        {
            // Goes through the property, which returns the same list object as the field, so the
            // item lands in the list that callers later read.
            this.ContentItems.Add(new ContentItem
            (
                "Stimulsoft Reports.Net is a .NET based report generator which helps you create flexible and feature rich reports. Stimulsoft Reports.Net is delivered with source codes. All reports are created in the report designer with handy and user-friendly interface. You can use the report designer both at design time and runtime. No royalties for using the report designer at runtime are required. Using Stimulsoft Reports.Net you can create reports on the basis of various data sources. Created reports can be used both in Windows Forms and ASP.NET. Rendered report can be exported to: PDF, XPS, XML, HTML, Word, Excel, RTF, TXT, CSV, EMF, BMP, JPEG, GIF, PNG, TIFF etc. Stimulsoft Reports.Net is runtime royalty-free.",
                "When designing Stimulsoft Reports.Net started we tried to make the report engine maximally powerful and flexible. But real power and flexibility our report engine has acquired after we started receive and realize requests, suggestions and criticisms of our customers. Thanks to our customers the report generator has powerful and rich functionality. For report creation plenty of components such as simple text components and compound special components (Chart, Cross-Tab, Container and others) are available. Using Stimulsoft Reports.Net, many difficult in realization earlier tasks are getting available and understandable.   ",
                "We think that it is very important for the report designer to be quick and handy, because time amount spent for the report creation depends on it. That is why we make it more user-friendly. In our report designer, whole report is visually separated into pages in the report template. This allows you to see how elements will be placed on a page of a report. Our designer fully supports drag and drop. Full support of this technology allows you to speed up report creation. We have added plenty of wizards and editors to make changes of properties as easy as possible. Besides, in cooperation with our partners, we have fully translated the designer interface into 26 languages. This makes our customers' work easier. Also, to make the clients' work faster, special commands to create reports are available. We do not stop on what we reached and keep on making our report editor to be perfect!   ",
                "Any report requires data for its work. What does the Stimulsoft Reports.Net offer for you? Our report engine supports all types of ADO.NET. Do you need to get data directly from data server? We support more than 15 types of data servers: MS SQL Server, Oracle, My SQL, Firebird etc. Do you store data in XML? Report engine can get data from XML files too. Do you need to use business objects? Stimulsoft Reports.Net can help you. You can use them as well as other data sources. There is no need for you to rack your brains over the question: how to prepare data for report rendering. Stimulsoft Reports.Net will do this work for you. Sorting, grouping, filtration, joining - all these actions can be done with your data before report rendering.   ",
                "Work with ready reports is no less important than preparing a template for this report. We maximally improved this part of our product. You can view the report both in Win Forms and in Web Forms. Do you want to save rendered report into other format? It is also not a problem. Stimulsoft Reports.Net can save rendered reports into more than 30 file formats. Besides, you can save reports into the special internal format for viewing. Also our report generator offers you unique mode of editing of a rendered report directly in the Preview Window. If mode is not enough, you may use full power of the report designer. We had hard work to supply opportune navigation over a report. Hyperlinks, bookmarks, and thumbnails are available for you. ",
                "Stimulsoft Reports.Web is a reporting tool designed to create and render reports via a Web browser. You can create reports. You can display reports. You can print reports. You can export reports. Stimulsoft Reports.Web will provide the complete cycle of report building, starting with report templates and ending with showing them in a browser. And this can be done without closing a web browser. Stimulsoft Reports.Web is the first reporting tool that allows you to edit reports directly in Web. There is no need to install .NET Framework, ActiveX components or other special plug-ins on your client's machine. All you need is a Web Browser with Flash Player 10.",
                "For the first time a report generator gives you an opportunity to edit reports in the window of a web browser. The only requirement is a web browser and Flash Player 10. If your client has web browser and Flash Player 10 Stimulsoft Reports.Web will work! It is simple on the client side and what about the server side? It is simple too. All you need is to put a simple non-visual ASP.NET component on a web page and call the Design method in any event of a page. Then, one code line is enough to run our designer in a browser. That's all! It is very hard to create dynamic application for Web. And on what level is Stimulsoft Reports.Web done? The answer is simple – on the highest level. Ribbon interface, visual component builder, clipboard, table editing, zooming, and multiple other functions for convenient and quick report editing. Here you can try all these features.    ",
                "When you create a report in Stimulsoft Reports.Web, there is no need for you to worry about how your clients will see this report. You can view a report in the window of a browser. You can print a report. You can export a report to more than 20 formats: PDF, XPS, Excel, Word, HTML, RTF, XML etc. All this can be done both in Ajax-based report Web Viewer and directly from a code of the web application.    ",
                "Our report writer supports many data types. At first, Stimulsoft Reports.Web supports many types of .NET data. These are all standard types of ADO.NET: DataSet, DataTable, DataView, DataRelation. All data are output considering the hierarchy of data in the DataSet. All data are typified. Secondly, besides ADO.NET, various types of business objects are supported. Also you can get data directly from MS SQL, Oracle, ODBC, OleDB, FirebirdSQL, PostgeSQL, SQLCE, SQLite etc. There is no problem to get data from XML files. In addition to it, our report engine is able to process your data. It is possible to sort, filter, group, merge, summarize.    ",
                "Our report writer is especially developed to render complex reports. Such components as Sub-report, Container, Clone allows rendering very complex structured reports. Of course, we cannot guarantee that Stimulsoft Reports.Web is able to render any reports but most of them are within Stimulsoft Reports.Web reach. "
                ));
        }

        /// <summary>
        /// Nested public type, so code outside refers to it as DemoData.ContentItem. It has no
        /// parameterless constructor, so every instance must be created with all ten strings at
        /// once, though the setters allow later changes.
        /// </summary>
        public class ContentItem
        {
            /// <summary>
            /// Backing fields for the ten properties, one each. Null is accepted and stored as is,
            /// because neither the constructor nor the setters check values.
            /// </summary>
            private string text1;
            private string text2;
            private string text3;
            private string text4;
            private string text5;
            private string text6;
            private string text7;
            private string text8;
            private string text9;
            private string text10;

            /// <summary>
            /// Each of the ten properties follows this same get/set pattern over its matching
            /// field. Changing one never affects another.
            /// </summary>
            public string Text1
            {
                get { return text1; }
                set { text1 = value; }
            }

            public string Text2
            {
                get { return text2; }
                set { text2 = value; }
            }

            public string Text3
            {
                get { return text3; }
                set { text3 = value; }
            }

            public string Text4
            {
                get { return text4; }
                set { text4 = value; }
            }

            public string Text5
            {
                get { return text5; }
                set { text5 = value; }
            }

            public string Text6
            {
                get { return text6; }
                set { text6 = value; }
            }

            public string Text7
            {
                get { return text7; }
                set { text7 = value; }
            }

            public string Text8
            {
                get { return text8; }
                set { text8 = value; }
            }

            public string Text9
            {
                get { return text9; }
                set { text9 = value; }
            }

            public string Text10
            {
                get { return text10; }
                set { text10 = value; }
            }

            /// <summary>
            /// The parameter names match the private field names, so inside this body text1 refers
            /// to the parameter and hides the field.
            /// </summary>
            public ContentItem(string text1, string text2, string text3, string text4, string text5, string text6, string text7, string text8, string text9, string text10)
            {
                // The assignments target the properties rather than the fields. Because the
                // parameters hide the fields, writing text1 = text1 here would only assign the
                // parameter to itself and leave the field null. With the current pass-through
                // setters, this stores the same values as writing the fields directly.
                this.Text1 = text1;
                this.Text2 = text2;
                this.Text3 = text3;
                this.Text4 = text4;
                this.Text5 = text5;
                this.Text6 = text6;
                this.Text7 = text7;
                this.Text8 = text8;
                this.Text9 = text9;
                this.Text10 = text10;
            }
        }
    }
}
