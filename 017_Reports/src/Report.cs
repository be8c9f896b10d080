/*
 * Builds a Stimulsoft report that prints a chapter index on one 21 x 29.7 cm page: a page header,
 * a bold "Index" title band, and a data band that repeats for each IndexDataObjects record.
 * InitializeComponent creates and styles every component, wires the event handlers, links each
 * component to its page and parent, then fills the band, page and style collections and registers
 * the IndexData business object in the dictionary. While rendering, the GetValue handlers read the
 * current record's columns, and Text2's BeforePrint handler bolds rows that are main chapters.
 */
namespace Reports
{
    using System;
    using System.Collections;
    using System.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Engine;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Chart;
    using Stimulsoft.Report.Maps;
    
    public class Report : Stimulsoft.Report.StiReport
    {
        public StiPage Page2;
        public StiPageHeaderBand PageHeaderBand1;
        public StiText Text12;
        public StiHorizontalLinePrimitive HorizontalLinePrimitive2;
        public StiPageFooterBand PageFooterBand2;
        public StiHeaderBand HeaderBand1;
        public StiText Text1;
        public StiDataBand DataBand1;
        public StiText Text2;
        public StiText Text3;
        public StiText Text4;
        public StiWatermark Page2_Watermark;
        public Stimulsoft.Report.StiStyle StyleTextContentStyle;
        public Stimulsoft.Report.StiStyle StyleHeadlineStyle;
        public Stimulsoft.Report.StiStyle StyleGrayHeaderStyle;
        public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle;
        public Stimulsoft.Report.StiStyle StyleTopLeftCellStyle;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle;
        public Stimulsoft.Report.StiStyle StylePageHeaderStyle;
        public Stimulsoft.Report.StiStyle StylePageFooterStyle;
        /// <summary>
        /// Root business object; its nested IndexDataObjects supplies the rows that DataBand1
        /// prints.
        /// </summary>
        public IndexDataBusinessObject IndexData;
        
        public Report()
        {
            // Every component field stays null until this runs, so nothing else may touch the
            // report first.
            this.InitializeComponent();
        }

        #region StiReport.Script
        #region Events handlers
/// <summary>
/// Overwrites the header text's TagValue each time it is about to print.
/// </summary>
public void Text12_BeforePrint(object sender, System.EventArgs e)
{
((StiComponent)this.Text12).TagValue = "PageName";
}

public void Text1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
{
e.Value = "Index";
}

/// <summary>
/// Wired as Text2's BeforePrint handler. When the current record's IsMainChapter converts to true,
/// it sets black text, a fully transparent background (alpha 0), bold 10pt Arial, and no border
/// sides. When it is false, this handler leaves the component unchanged.
/// </summary>
private void Text2_Conditions(object sender, System.EventArgs e)
{
if ((bool)ChangeType(IndexData.IndexDataObjects.IsMainChapter, typeof(bool), true))
{
((IStiTextBrush)sender).TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.FromArgb(255, 0, 0, 0));
((IStiBrush)sender).Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.FromArgb(0, 255, 255, 255));
Stimulsoft.Report.Components.StiConditionHelper.ApplyFont(sender, new Font("Arial", 10F, FontStyle.Bold),
(Stimulsoft.Report.Components.StiConditionPermissions)511);
((IStiBorder)sender).Border = (Stimulsoft.Base.Drawing.StiBorder)((IStiBorder)sender).Border.Clone();
((IStiBorder)sender).Border.Side = (Stimulsoft.Base.Drawing.StiBorderSides.None);
((StiComponent)sender).Enabled = true;
}
}

public void Text2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
{
// Text2 starts at x 6.4 cm, between the chapter number (Text4, 3.8–6.0 cm) and the right-aligned
// page number (Text3, 16.2–17.8 cm).
e.Value = this.ToString(sender, IndexData.IndexDataObjects.Chapter, true);
}

public void Text3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
{
e.Value = this.ToString(sender, IndexData.IndexDataObjects.PageNum, true);
}

public void Text4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
{
e.Value = this.ToString(sender, IndexData.IndexDataObjects.ChapterNumber, true);
}

#endregion
#endregion

#region Prepare Runtime Script
#region Prepare Runtime Events handlers
/// <summary>
/// Attached to the report's EndRender event during InitializeComponent.
/// </summary>
public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
{
#region Connect used Types
StiSimpleText.CheckEndRenderRuntimes(this);
#endregion
}

#endregion
#endregion
        #region Report
        #region InitializeComponent
        /// <summary>
        /// Order matters here: components are built and styled first, then given their Page and
        /// Parent, and only then placed into cleared collections. DataBand1 has no DataSourceName;
        /// it binds through a BusinessObjectGuid equal to the one given to
        /// IndexDataObjectsBusinessObject. The 17.8 cm band width is the 21 cm page minus 1.6 cm
        /// left and right margins.
        /// </summary>
        private void InitializeComponent()
        {
            IndexData = new IndexDataBusinessObject();
            NeedsCompiling = false;
            EngineVersion = Stimulsoft.Report.Engine.StiEngineVersion.EngineV2;
            Key = "fba026bc32054417950705e3c65e70d3";
            PreviewSettings = 268435455;
            ReferencedAssemblies = new string[] {
                    "System.Dll",
                    "System.Drawing.Dll",
                    "System.Windows.Forms.Dll",
                    "System.Data.Dll",
                    "System.Xml.Dll",
                    "Stimulsoft.Controls.Dll",
                    "Stimulsoft.Base.Dll",
                    "Stimulsoft.Report.Dll"};
            ReportAlias = "Report";
            ReportChanged = System.DateTime.Parse("2022-08-09T11:46:50.948", System.Globalization.CultureInfo.InvariantCulture);
            ReportCreated = System.DateTime.Parse("2016-09-26T08:58:27", System.Globalization.CultureInfo.InvariantCulture);
            ReportFile = @"C:\Users\reportuser\Desktop\SampleProject\SampleProject\SampleProject\Reporting\Templates\IndexData.mrt";
            ReportGuid = "3c41f09306e94c07bd8335c631127ea0";
            ReportName = "Report";
            ReportUnit = Stimulsoft.Report.StiReportUnitType.Centimeters;
            ReportVersion = "2022.1.5.0";
            ScriptLanguage = Stimulsoft.Report.StiReportLanguageType.CSharp;
            Page2 = new StiPage();
            ((StiComponent)this.Page2).Guid = "04cbf5abce8042298337c3d9c4b2dc6d";
            ((StiBase)this.Page2).Name = "Page2";
            this.Page2.PageHeight = 29.7D;
            this.Page2.PageWidth = 21D;
            this.Page2.ResetPageNumber = true;
            ((StiContainer)this.Page2).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            ((StiContainer)this.Page2).Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.PageHeaderBand1 = new StiPageHeaderBand();
            ((StiComponent)this.PageHeaderBand1).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.4D, 17.8D, 1.2D);
            ((StiComponent)this.PageHeaderBand1).Guid = "7874b35a3ce749b48448e0657f21583e";
            ((StiBase)this.PageHeaderBand1).Name = "PageHeaderBand1";
            ((StiContainer)this.PageHeaderBand1).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            ((StiContainer)this.PageHeaderBand1).Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text12 = new StiText();
            ((StiComponent)this.Text12).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 0.35D, 14D, 0.6D);
            ((StiComponent)this.Text12).Guid = "7bb37df445dc45b594e77c918b78e521";
            ((StiBase)this.Text12).Name = "Text12";
            this.Text12.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text12.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Bottom;
            this.Text12.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.FromArgb(255, 77, 184, 211), 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text12.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text12.Font = new Font("Microsoft YaHei", 11F);
            this.Text12.Indicator = null;
            ((StiComponent)this.Text12).Interaction = null;
            this.Text12.Margins = new Stimulsoft.Report.Components.StiMargins(0, 0, 0, 0);
            this.Text12.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text12.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            ((StiComponent)this.Text12).BeforePrint += new System.EventHandler(this.Text12_BeforePrint);
            this.HorizontalLinePrimitive2 = new StiHorizontalLinePrimitive();
            ((StiComponent)this.HorizontalLinePrimitive2).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 1D, 17.8D, 0.0254D);
            ((StiLinePrimitive)this.HorizontalLinePrimitive2).Color = Color.Black;
            ((StiComponent)this.HorizontalLinePrimitive2).Guid = "ab54b9f38b184698a7a3962dd6040015";
            ((StiBase)this.HorizontalLinePrimitive2).Name = "HorizontalLinePrimitive2";
            this.HorizontalLinePrimitive2.EndCap = new Stimulsoft.Base.Drawing.StiCap(10, Stimulsoft.Base.Drawing.StiCapStyle.None, 10, true, Color.Black);
            ((StiComponent)this.HorizontalLinePrimitive2).Interaction = null;
            this.HorizontalLinePrimitive2.StartCap = new Stimulsoft.Base.Drawing.StiCap(10, Stimulsoft.Base.Drawing.StiCapStyle.None, 10, true, Color.Black);
            ((StiComponent)this.PageHeaderBand1).Interaction = null;
            this.PageFooterBand2 = new StiPageFooterBand();
            ((StiComponent)this.PageFooterBand2).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 25.9D, 17.8D, 1D);
            ((StiComponent)this.PageFooterBand2).Guid = "fe8737a263bf470bbee746b66920e80b";
            ((StiBase)this.PageFooterBand2).Name = "PageFooterBand2";
            ((StiContainer)this.PageFooterBand2).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            ((StiContainer)this.PageFooterBand2).Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            ((StiComponent)this.PageFooterBand2).Interaction = null;
            this.HeaderBand1 = new StiHeaderBand();
            ((StiComponent)this.HeaderBand1).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 2.4D, 17.8D, 5.2D);
            ((StiBase)this.HeaderBand1).Name = "HeaderBand1";
            ((StiContainer)this.HeaderBand1).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            ((StiContainer)this.HeaderBand1).Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text1 = new StiText();
            ((StiComponent)this.Text1).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(6.2D, 2D, 5.4D, 2.2D);
            ((StiBase)this.Text1).Name = "Text1";
            ((StiSimpleText)this.Text1).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text1__GetValue);
            this.Text1.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text1.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text1.Font = new Font("Microsoft YaHei", 48F, FontStyle.Bold);
            this.Text1.Indicator = null;
            ((StiComponent)this.Text1).Interaction = null;
            this.Text1.Margins = new Stimulsoft.Report.Components.StiMargins(0, 0, 0, 0);
            this.Text1.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text1.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            ((StiComponent)this.HeaderBand1).Interaction = null;
            this.DataBand1 = new StiDataBand();
            this.DataBand1.BusinessObjectGuid = "100b4afa87a44eebbce0f90dfe99ad4d";
            ((StiComponent)this.DataBand1).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0D, 8.4D, 17.8D, 0.8D);
            ((StiBase)this.DataBand1).Name = "DataBand1";
            this.DataBand1.Sort = new string[0];
            ((StiContainer)this.DataBand1).Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            ((StiContainer)this.DataBand1).Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text2 = new StiText();
            ((StiComponent)this.Text2).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(6.4D, 0D, 9.8D, 0.6D);
            ((StiComponent)this.Text2).BeforePrint += new System.EventHandler(this.Text2_Conditions);
            ((StiBase)this.Text2).Name = "Text2";
            ((StiSimpleText)this.Text2).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text2__GetValue);
            this.Text2.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
            this.Text2.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text2.Font = new Font("Microsoft YaHei", 10F);
            this.Text2.Indicator = null;
            ((StiComponent)this.Text2).Interaction = null;
            this.Text2.Margins = new Stimulsoft.Report.Components.StiMargins(0, 0, 0, 0);
            this.Text2.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text2.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text3 = new StiText();
            ((StiComponent)this.Text3).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(16.2D, 0D, 1.6D, 0.6D);
            this.Text3.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;
            ((StiBase)this.Text3).Name = "Text3";
            ((StiSimpleText)this.Text3).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text3__GetValue);
            this.Text3.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text3.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text3.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text3.Font = new Font("Microsoft YaHei", 8F);
            this.Text3.Indicator = null;
            ((StiComponent)this.Text3).Interaction = null;
            this.Text3.Margins = new Stimulsoft.Report.Components.StiMargins(0, 0, 0, 0);
            this.Text3.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text3.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text4 = new StiText();
            ((StiComponent)this.Text4).ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(3.8D, 0D, 2.2D, 0.6D);
            this.Text4.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;
            ((StiBase)this.Text4).Name = "Text4";
            ((StiSimpleText)this.Text4).GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text4__GetValue);
            this.Text4.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text4.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text4.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text4.Font = new Font("Microsoft YaHei", 10F);
            this.Text4.Indicator = null;
            ((StiComponent)this.Text4).Interaction = null;
            this.Text4.Margins = new Stimulsoft.Report.Components.StiMargins(0, 0, 0, 0);
            this.Text4.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text4.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.DataBand1.DataSourceName = null;
            ((StiComponent)this.DataBand1).Interaction = null;
            ((StiComponent)this.Page2).Interaction = null;
            this.Page2.Margins = new Stimulsoft.Report.Components.StiMargins(1.6D, 1.6D, 1.6D, 1.2D);
            this.Page2_Watermark = new StiWatermark();
            this.Page2_Watermark.Font = new Font("Microsoft YaHei", 100F);
            this.Page2_Watermark.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(50, 0, 0, 0));
            this.StyleTextContentStyle = new Stimulsoft.Report.StiStyle();
            ((StiBaseStyle)this.StyleTextContentStyle).Name = "TextContentStyle";
            this.StyleTextContentStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.FromArgb(255, 215, 225, 229), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.StyleTextContentStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleTextContentStyle.Font = new Font("Microsoft YaHei", 8F);
            this.StyleTextContentStyle.Image = null;
            this.StyleTextContentStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleTextContentStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.StyleHeadlineStyle = new Stimulsoft.Report.StiStyle();
            this.StyleHeadlineStyle.AllowUseHorAlignment = true;
            this.StyleHeadlineStyle.AllowUseVertAlignment = true;
            ((StiBaseStyle)this.StyleHeadlineStyle).Description = "HeadlineStyle";
            ((StiBaseStyle)this.StyleHeadlineStyle).Name = "HeadlineStyle";
            this.StyleHeadlineStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleHeadlineStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.StyleHeadlineStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleHeadlineStyle.Font = new Font("Microsoft YaHei", 9F, FontStyle.Bold);
            this.StyleHeadlineStyle.Image = null;
            this.StyleHeadlineStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleHeadlineStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(255, 0, 95, 135));
            this.StyleGrayHeaderStyle = new Stimulsoft.Report.StiStyle();
            this.StyleGrayHeaderStyle.AllowUseHorAlignment = true;
            this.StyleGrayHeaderStyle.AllowUseVertAlignment = true;
            ((StiBaseStyle)this.StyleGrayHeaderStyle).Description = "GrayHeaderStyle";
            ((StiBaseStyle)this.StyleGrayHeaderStyle).Name = "GrayHeaderStyle";
            this.StyleGrayHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleGrayHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((((Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Right) 
                        | Stimulsoft.Base.Drawing.StiBorderSides.Top) 
                        | Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), Color.FromArgb(255, 60, 70, 75), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), true);
            this.StyleGrayHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(255, 60, 70, 75));
            this.StyleGrayHeaderStyle.Font = new Font("Microsoft YaHei", 8F, FontStyle.Bold);
            this.StyleGrayHeaderStyle.Image = null;
            this.StyleGrayHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleGrayHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.White);
            this.StyleStoneLightHeaderStyle = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle.AllowUseHorAlignment = true;
            this.StyleStoneLightHeaderStyle.AllowUseVertAlignment = true;
            ((StiBaseStyle)this.StyleStoneLightHeaderStyle).Description = "StoneLightHeaderStyle";
            ((StiBaseStyle)this.StyleStoneLightHeaderStyle).Name = "StoneLightHeaderStyle";
            this.StyleStoneLightHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((((Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Right) 
                        | Stimulsoft.Base.Drawing.StiBorderSides.Top) 
                        | Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), Color.FromArgb(255, 135, 155, 170), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), true);
            this.StyleStoneLightHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(255, 135, 155, 170));
            this.StyleStoneLightHeaderStyle.Font = new Font("Microsoft YaHei", 8F);
            this.StyleStoneLightHeaderStyle.Image = null;
            this.StyleStoneLightHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleStoneLightHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.StyleTopLeftCellStyle = new Stimulsoft.Report.StiStyle();
            this.StyleTopLeftCellStyle.AllowUseHorAlignment = true;
            this.StyleTopLeftCellStyle.AllowUseVertAlignment = true;
            ((StiBaseStyle)this.StyleTopLeftCellStyle).Name = "TopLeftCellStyle";
            this.StyleTopLeftCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleTopLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.FromArgb(255, 215, 225, 229), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.StyleTopLeftCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleTopLeftCellStyle.Font = new Font("Microsoft YaHei", 8F);
            this.StyleTopLeftCellStyle.Image = null;
            this.StyleTopLeftCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleTopLeftCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.StyleLeftCellStyle = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle.AllowUseVertAlignment = true;
            ((StiBaseStyle)this.StyleLeftCellStyle).Name = "LeftCellStyle";
            this.StyleLeftCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), true);
            this.StyleLeftCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(255, 215, 225, 229));
            this.StyleLeftCellStyle.Font = new Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle.Image = null;
            this.StyleLeftCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleLeftCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.StyleRightCellStyle = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle.AllowUseHorAlignment = true;
            this.StyleRightCellStyle.AllowUseVertAlignment = true;
            ((StiBaseStyle)this.StyleRightCellStyle).Name = "RightCellStyle";
            this.StyleRightCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), Color.FromArgb(255, 215, 225, 229), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.StyleRightCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle.Font = new Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle.Image = null;
            this.StyleRightCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleRightCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.StylePageHeaderStyle = new Stimulsoft.Report.StiStyle();
            this.StylePageHeaderStyle.AllowUseHorAlignment = true;
            this.StylePageHeaderStyle.AllowUseVertAlignment = true;
            ((StiBaseStyle)this.StylePageHeaderStyle).Description = "PageHeaderStyle";
            ((StiBaseStyle)this.StylePageHeaderStyle).Name = "PageHeaderStyle";
            this.StylePageHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Bottom;
            this.StylePageHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.FromArgb(255, 77, 184, 211), 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.StylePageHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StylePageHeaderStyle.Font = new Font("Microsoft YaHei", 11F);
            this.StylePageHeaderStyle.Image = null;
            this.StylePageHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StylePageHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.StylePageFooterStyle = new Stimulsoft.Report.StiStyle();
            this.StylePageFooterStyle.AllowUseVertAlignment = true;
            ((StiBaseStyle)this.StylePageFooterStyle).Description = "PageFooterStyle";
            ((StiBaseStyle)this.StylePageFooterStyle).Name = "PageFooterStyle";
            this.StylePageFooterStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StylePageFooterStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4D, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.StylePageFooterStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StylePageFooterStyle.Font = new Font("Microsoft YaHei", 7F);
            this.StylePageFooterStyle.Image = null;
            this.StylePageFooterStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StylePageFooterStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            ((StiComponent)this.Page2).Report = this;
            this.Page2.Watermark = this.Page2_Watermark;
            ((StiComponent)this.PageHeaderBand1).Page = this.Page2;
            ((StiComponent)this.PageHeaderBand1).Parent = this.Page2;
            ((StiComponent)this.Text12).Page = this.Page2;
            ((StiComponent)this.Text12).Parent = this.PageHeaderBand1;
            ((StiComponent)this.HorizontalLinePrimitive2).Page = this.Page2;
            ((StiComponent)this.HorizontalLinePrimitive2).Parent = this.PageHeaderBand1;
            ((StiComponent)this.PageFooterBand2).Page = this.Page2;
            ((StiComponent)this.PageFooterBand2).Parent = this.Page2;
            ((StiComponent)this.HeaderBand1).Page = this.Page2;
            ((StiComponent)this.HeaderBand1).Parent = this.Page2;
            ((StiComponent)this.Text1).Page = this.Page2;
            ((StiComponent)this.Text1).Parent = this.HeaderBand1;
            ((StiComponent)this.DataBand1).Page = this.Page2;
            ((StiComponent)this.DataBand1).Parent = this.Page2;
            ((StiComponent)this.Text2).Page = this.Page2;
            ((StiComponent)this.Text2).Parent = this.DataBand1;
            ((StiComponent)this.Text3).Page = this.Page2;
            ((StiComponent)this.Text3).Parent = this.DataBand1;
            ((StiComponent)this.Text4).Page = this.Page2;
            ((StiComponent)this.Text4).Parent = this.DataBand1;
            this.EndRender += new System.EventHandler(this.CheckEndRenderRuntimes__EndRender);
            ((System.Collections.CollectionBase)(this.PageHeaderBand1.Components)).Clear();
            this.PageHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                    this.Text12,
                    this.HorizontalLinePrimitive2});
            ((System.Collections.CollectionBase)(this.HeaderBand1.Components)).Clear();
            this.HeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                    this.Text1});
            ((System.Collections.CollectionBase)(this.DataBand1.Components)).Clear();
            this.DataBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                    this.Text2,
                    this.Text3,
                    this.Text4});
            ((System.Collections.CollectionBase)(this.Page2.Components)).Clear();
            this.Page2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                    this.PageHeaderBand1,
                    this.PageFooterBand2,
                    this.HeaderBand1,
                    this.DataBand1});
            ((System.Collections.CollectionBase)(this.Pages)).Clear();
            this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
                    this.Page2});
            ((System.Collections.CollectionBase)(this.Styles)).Clear();
            this.Styles.AddRange(new Stimulsoft.Report.StiBaseStyle[] {
                    this.StyleTextContentStyle,
                    this.StyleHeadlineStyle,
                    this.StyleGrayHeaderStyle,
                    this.StyleStoneLightHeaderStyle,
                    this.StyleTopLeftCellStyle,
                    this.StyleLeftCellStyle,
                    this.StyleRightCellStyle,
                    this.StylePageHeaderStyle,
                    this.StylePageFooterStyle});
            this.IndexData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[]))});
            this.Dictionary.BusinessObjects.Add(this.IndexData);
        }
        #endregion
        #endregion

        /// <summary>
        /// Top-level object, named IndexData, that adds one byte-array column and owns the row
        /// collection.
        /// </summary>
        public class IndexDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            
            public IndexDataObjectsBusinessObject IndexDataObjects;
            
            public IndexDataBusinessObject() : 
                    base("IndexData", "IndexData", "IndexData", "0a43d18f839a4a8fa4cb1981e50d9bc0", null)
            {
                #region BusinessObjects.Initialization
                // The child's four columns are declared here. Their names must match the indexer
                // keys read by the child's properties.
                this.IndexDataObjects = new IndexDataObjectsBusinessObject();
                this.IndexDataObjects.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Chapter", "Chapter", "Chapter", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("PageNum", "PageNum", "PageNum", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("IsMainChapter", "IsMainChapter", "IsMainChapter", typeof(bool)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("ChapterNumber", "ChapterNumber", "ChapterNumber", typeof(string))});
                // Nesting makes the rows reachable as IndexData.IndexDataObjects in the report's
                // handlers.
                this.BusinessObjects.Add(this.IndexDataObjects);
                #endregion
            }
            
            #region Properties
            public virtual byte[] HeaderLogoBytes
            {
                get
                {
                    // Reads the value by column name and converts it to a byte array through
                    // StiReport.ChangeType.
                    return ((byte[])(StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true)));
                }
            }
        	#endregion
        	/// <summary>
        	/// Row object for the index. Each property converts the current record's named column
        	/// to its declared type.
        	/// </summary>
        	public class IndexDataObjectsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        	{
        		
        		public IndexDataObjectsBusinessObject() : 
        				base("", "IndexDataObjects", "IndexDataObjects", "100b4afa87a44eebbce0f90dfe99ad4d", null)
        		{
        		}
        		
        		#region Properties
        		public virtual string Chapter
        		{
        			get
        			{
        				return ((string)(StiReport.ChangeType(this["Chapter"], typeof(string), true)));
        			}
        		}
        		
        		public virtual string PageNum
        		{
        			get
        			{
        				return ((string)(StiReport.ChangeType(this["PageNum"], typeof(string), true)));
        			}
        		}
        		
        		public virtual bool IsMainChapter
        		{
        			get
        			{
        				// The result is unboxed straight to bool, and Text2_Conditions converts
        				// this again before testing it.
        				return ((bool)(StiReport.ChangeType(this["IsMainChapter"], typeof(bool), true)));
        			}
        		}
        		
        		public virtual string ChapterNumber
        		{
        			get
        			{
        				return ((string)(StiReport.ChangeType(this["ChapterNumber"], typeof(string), true)));
        			}
        		}
        		#endregion
        	}
        }
    }
}
