/*
 * A date text box used inside a DorlaRelViewer, with a '...' button beside it that opens a
 * client-side calendar. On load it registers a stylesheet and a script, both read from embedded
 * resources, followed by a call to StiDatePickerInit. The Date property converts between DateTime
 * and Text using the yyyy, yy, mm and dd tokens of the viewer's DatePickerFormat, so it depends on
 * the viewer being the naming container. Before drawing the table that holds the box and the
 * button, Render fills an empty box with a default date.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Tipos = System.ComponentModel;

namespace Stimulsoft.Report.Web
{
    [ToolboxData("<{0}:StiDatePicker runat=server></{0}:StiDatePicker>")]
    internal class StiDatePicker : TextBox
    {        
        /// <summary>
        /// Holds the last value assigned to Date, including assignments made by Render.
        /// DateTime.MinValue means no date has been set, and Render then ignores the report
        /// default.
        /// </summary>
        private DateTime defaultDateTime = DateTime.MinValue;

        #region Methods.Override
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!IsDesignMode && Page != null)
            {
                //Set Style
                string cssStyle = GetCssStyle("DatePicker.css");
                if (!Page.ClientScript.IsClientScriptBlockRegistered("DatePicker.css"))
                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "DatePicker.css", cssStyle);
                //Set Script
                string Script = GetScript("DatePickerOld.js");            
                if (!Page.ClientScript.IsClientScriptBlockRegistered("DatePicker.js"))
                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "DatePicker.js", Script);
                //Set Script
                Script = "<script language=\"javascript\" type=\"text/javascript\">StiDatePickerInit();</script>";            
                if (!Page.ClientScript.IsClientScriptBlockRegistered("DatePickerInit"))
                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "DatePickerInit", Script);
            }
        }

        /// <summary>
        /// Reads the named stylesheet embedded under Stimulsoft.Report.Web.Css in the assembly that
        /// defines DorlaRelViewer and returns it wrapped in a style tag. Returns null if no such
        /// resource exists. GetScript does the same under Stimulsoft.Report.Web.Scripts.
        /// </summary>
        internal static string GetCssStyle(string cssName)
        {
            System.Reflection.Assembly myAssembly = typeof(DorlaRelViewer).Assembly;
            Stream myStream = myAssembly.GetManifestResourceStream("Stimulsoft.Report.Web.Css." + cssName);
            if (myStream != null)
            {
                string style;
                using (var reader = new StreamReader(myStream))
                {
                    style = reader.ReadToEnd();
                }
                return "<style type=\"text/css\">\r\n" + style + "</style>\r\n";
            }
            return null;
        }

        internal static string GetScript(string scriptName)
        {
            System.Reflection.Assembly myAssembly = typeof(DorlaRelViewer).Assembly;
            Stream myStream = myAssembly.GetManifestResourceStream("Stimulsoft.Report.Web.Scripts." + scriptName);
            if (myStream != null)
            {
                string script;
                using (var reader = new StreamReader(myStream))
                {
                    script = reader.ReadToEnd();
                }
                return "<script language=\"javascript\" type=\"text/javascript\">\r\n" + script + "</script>\r\n";
            }
            return null;
        }

        /// <summary>
        /// Generate Control HTML-Tree
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // Assumes the naming container is a DorlaRelViewer; any other container leaves viewer
            // null here.
            var viewer = NamingContainer as DorlaRelViewer;

            // An empty box gets the last assigned Date when the viewer asks for the report's
            // default, and today's date otherwise. Either way the setter rewrites Text in the
            // viewer's format.
            if (string.IsNullOrEmpty(Text))
            {
                if (defaultDateTime != DateTime.MinValue && viewer.DatePickerDefaultDate == StiDatePickerDefaultDate.FromReport)
                    Date = defaultDateTime;
                else
                    Date = DateTime.Now.Date;
            }

            // Narrows the box by 20 pixels from its current width to leave room for the button,
            // and fixes its height at 15 pixels.
            Width = (Unit)((int)Width.Value - 20);
            Height = (Unit)(15);

            writer.Write("<table border='0' cellspacing='0' cellpadding='0' width='100%' height='1'><tr><td>");
            base.Render(writer);
            writer.Write("</td><td>");
            string format = viewer.DatePickerFormat.ToLower(System.Globalization.CultureInfo.InvariantCulture);
            string Showfunc = "StiDatePickerShow(this, '" + format + "'); return false;";
            string btnID = ClientID + "_Button";
            writer.Write("<input id='" + btnID + "' type='button' value='...' onClick=\"" + Showfunc + "\" style='width: 25px; height: 23px;'/>");
            writer.Write("</td></tr></table>");
        }

        /// <summary>
        /// Indicates if control is placed on a designer surface.
        /// </summary>
        internal static bool IsDesignMode
        {
            get
            {
                // True whenever there is no current HTTP context, which is taken to mean the
                // designer surface.
                return HttpContext.Current == null;
            }
        }
        #endregion

        #region Properties
        [Tipos.Bindable(true)]
        [Tipos.Category("Appearance")]
        [Tipos.DefaultValue("")]
        [Tipos.Localizable(true)]
        public DateTime Date
        {
            get
            {
                // Outside a DorlaRelViewer the getter returns DateTime.MinValue.
                if (NamingContainer != null && NamingContainer is DorlaRelViewer)
                {
                    string format = (NamingContainer as DorlaRelViewer).DatePickerFormat;
                    char separator = '.';
                    // The separator is '/' when the text contains a slash after its first
                    // character, and '.' otherwise. The format string is split on the same
                    // character, so both must use it.
                    if (Text.IndexOf("/", StringComparison.InvariantCulture) > 0) separator = '/';
                    string[] formats = format.Split(separator);
                    string[] parts = Text.Split(separator);

                    int year = DateTime.Now.Year;
                    int month = DateTime.Now.Month;
                    int day = DateTime.Now.Day;

                    // With fewer than three parts the getter returns the current date and time
                    // rather than a parsed date.
                    if (parts.Length < 3) return DateTime.Now;

                    int index = 0;
                    foreach (string fPart in formats)
                    {
                        int part = 1;
                        // Any failure, including a non-numeric part or a format with more fields
                        // than the text, leaves the field at 1.
                        try
                        {
                            part = Convert.ToInt32(parts[index]);
                        }
                        catch
                        {
                        }

                        // Tokens other than yyyy, yy, mm and dd use up a part but set nothing.
                        // Fields missing from the format keep today's values.
                        if (fPart == "yyyy" || fPart == "yy") year = part;
                        if (fPart == "mm") month = part;
                        if (fPart == "dd") day = part;

                        index++;
                    }

                    // Two-digit years pivot at 50: 49 becomes 2049 and 75 becomes 1975, while
                    // four-digit years pass both checks unchanged.
                    if (year < 50) year += 2000;
                    if (year < 100) year += 1900;

                    year = Math.Min(year, 9999);
                    month = Math.Max(Math.Min(month, 12), 1);
                    // The day is clamped to the month's length, so '31.02.2023' with format
                    // dd.mm.yyyy gives 28 February 2023.
                    day = Math.Max(Math.Min(day, DateTime.DaysInMonth(year, month)), 1);

                    return new DateTime(year, month, day);
                }
                else
                {
                    return new DateTime();
                }
            }
            set
            {
                this.defaultDateTime = value;

                if (NamingContainer != null && NamingContainer is DorlaRelViewer)
                {
                    string format = (NamingContainer as DorlaRelViewer).DatePickerFormat;

                    string yyyy = value.Year.ToString();
                    // Drops the first two characters of the year, so 2024 gives '24'.
                    string yy = value.Year.ToString().Remove(0, 2);
                    string mm = value.Month < 10 ? "0" + value.Month.ToString() : value.Month.ToString();
                    string dd = value.Day < 10 ? "0" + value.Day.ToString() : value.Day.ToString();

                    // yyyy is replaced before yy so that the longer token is not eaten as two yy
                    // tokens. With format dd.mm.yyyy, 5 March 2024 becomes '05.03.2024'. Outside a
                    // DorlaRelViewer the value is only recorded and Text stays as it was.
                    Text = format.Replace("yyyy", yyyy).Replace("yy", yy).Replace("mm", mm).Replace("dd", dd);
                }
            }
        }
        #endregion

    }
}
