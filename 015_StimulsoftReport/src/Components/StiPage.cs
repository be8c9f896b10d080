using System;
using System.ComponentModel;
using System.Drawing.Printing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A page of a report: the paper (size, orientation, margins, columns) and the components on it.
    /// The client rectangle of a page is its printable area, inside the margins.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiPageDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfPageDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiPageGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiPageWpfPainter, Stimulsoft.Report.Wpf")]
    public partial class StiPage : StiContainer, IStiResetPageNumber
    {
        #region ICloneable
        public override object Clone(bool cloneProperties, bool cloneComponents)
        {
            var page = (StiPage)base.Clone(cloneProperties, cloneComponents);

            page.margins = this.margins?.Clone() as StiMargins;
            page.watermark = this.watermark?.Clone() as StiWatermark;
            page.selectedComponents = null;

            return page;
        }
        #endregion

        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyDouble("PageWidth", PageWidth);
            jObject.AddPropertyDouble("PageHeight", PageHeight);
            jObject.AddPropertyEnum("PaperSize", PaperSize, PaperKind.A4);
            jObject.AddPropertyEnum("Orientation", Orientation, StiPageOrientation.Portrait);
            jObject.AddPropertyString("Margins", $"{Margins.Left},{Margins.Right},{Margins.Top},{Margins.Bottom}");
            jObject.AddPropertyInt("Columns", Columns);
            jObject.AddPropertyDouble("ColumnWidth", ColumnWidth);
            jObject.AddPropertyDouble("ColumnGaps", ColumnGaps);
            jObject.AddPropertyBool("MirrorMargins", MirrorMargins);
            jObject.AddPropertyBool("TitleBeforeHeader", TitleBeforeHeader);
            jObject.AddPropertyBool("StretchToPrintArea", StretchToPrintArea);
            jObject.AddPropertyBool("PrintOnPreviousPage", PrintOnPreviousPage);
            jObject.AddPropertyBool("PrintHeadersFootersFromPreviousPage", PrintHeadersFootersFromPreviousPage);
            jObject.AddPropertyBool("ResetPageNumber", ResetPageNumber);
            jObject.AddPropertyBool("UnlimitedHeight", UnlimitedHeight);
            jObject.AddPropertyBool("UnlimitedBreakable", UnlimitedBreakable, true);
            jObject.AddPropertyBool("LargeHeight", LargeHeight);
            jObject.AddPropertyInt("LargeHeightFactor", LargeHeightFactor, 4);
            jObject.AddPropertyInt("SegmentPerWidth", SegmentPerWidth, 1);
            jObject.AddPropertyInt("SegmentPerHeight", SegmentPerHeight, 1);
            jObject.AddPropertyInt("NumberOfCopies", NumberOfCopies, 1);
            jObject.AddPropertyStringNullOrEmpty("PaperSourceOfFirstPage", PaperSourceOfFirstPage);
            jObject.AddPropertyStringNullOrEmpty("PaperSourceOfOtherPages", PaperSourceOfOtherPages);
            jObject.AddPropertyBool("RightToLeft", RightToLeft);
            jObject.AddPropertyJObject("Watermark", Watermark.SaveToJsonObject(mode));

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var jProp in jObject.Properties())
            {
                switch (jProp.Name)
                {
                    case "PageWidth":
                        this.pageWidth = jProp.Value.ToObject<double>();
                        break;

                    case "PageHeight":
                        this.pageHeight = jProp.Value.ToObject<double>();
                        break;

                    case "PaperSize":
                        this.PaperSize = (PaperKind)Enum.Parse(typeof(PaperKind), jProp.Value.ToObject<string>());
                        break;

                    case "Orientation":
                        this.orientation = (StiPageOrientation)Enum.Parse(typeof(StiPageOrientation), jProp.Value.ToObject<string>());
                        break;

                    case "Margins":
                        var values = jProp.Value.ToObject<string>().Split(',');
                        this.margins = new StiMargins(
                            double.Parse(values[0], System.Globalization.CultureInfo.InvariantCulture),
                            double.Parse(values[1], System.Globalization.CultureInfo.InvariantCulture),
                            double.Parse(values[2], System.Globalization.CultureInfo.InvariantCulture),
                            double.Parse(values[3], System.Globalization.CultureInfo.InvariantCulture));
                        break;

                    case "Columns":
                        this.Columns = jProp.Value.ToObject<int>();
                        break;

                    case "ColumnWidth":
                        this.ColumnWidth = jProp.Value.ToObject<double>();
                        break;

                    case "ColumnGaps":
                        this.ColumnGaps = jProp.Value.ToObject<double>();
                        break;

                    case "MirrorMargins":
                        this.MirrorMargins = jProp.Value.ToObject<bool>();
                        break;

                    case "TitleBeforeHeader":
                        this.TitleBeforeHeader = jProp.Value.ToObject<bool>();
                        break;

                    case "StretchToPrintArea":
                        this.StretchToPrintArea = jProp.Value.ToObject<bool>();
                        break;

                    case "PrintOnPreviousPage":
                        this.PrintOnPreviousPage = jProp.Value.ToObject<bool>();
                        break;

                    case "PrintHeadersFootersFromPreviousPage":
                        this.PrintHeadersFootersFromPreviousPage = jProp.Value.ToObject<bool>();
                        break;

                    case "ResetPageNumber":
                        this.ResetPageNumber = jProp.Value.ToObject<bool>();
                        break;

                    case "UnlimitedHeight":
                        this.UnlimitedHeight = jProp.Value.ToObject<bool>();
                        break;

                    case "UnlimitedBreakable":
                        this.UnlimitedBreakable = jProp.Value.ToObject<bool>();
                        break;

                    case "LargeHeight":
                        this.LargeHeight = jProp.Value.ToObject<bool>();
                        break;

                    case "LargeHeightFactor":
                        this.LargeHeightFactor = jProp.Value.ToObject<int>();
                        break;

                    case "SegmentPerWidth":
                        this.SegmentPerWidth = jProp.Value.ToObject<int>();
                        break;

                    case "SegmentPerHeight":
                        this.SegmentPerHeight = jProp.Value.ToObject<int>();
                        break;

                    case "NumberOfCopies":
                        this.NumberOfCopies = jProp.Value.ToObject<int>();
                        break;

                    case "PaperSourceOfFirstPage":
                        this.PaperSourceOfFirstPage = jProp.Value.ToObject<string>();
                        break;

                    case "PaperSourceOfOtherPages":
                        this.PaperSourceOfOtherPages = jProp.Value.ToObject<string>();
                        break;

                    case "RightToLeft":
                        this.RightToLeft = jProp.Value.ToObject<bool>();
                        break;

                    case "Watermark":
                        this.Watermark.LoadFromJsonObject((JObject)jProp.Value);
                        break;
                }
            }
        }
        #endregion

        #region IStiUnitConvert
        /// <summary>
        /// Converts the paper, the margins and the components of the page from one unit to another.
        /// </summary>
        public override void Convert(StiUnit oldUnit, StiUnit newUnit, bool isReportSnapshot = false)
        {
            // A dashboard keeps its unit (Unit) and its elements their places.
            if (IsDashboard) return;

            this.pageWidth = newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(this.pageWidth));
            this.pageHeight = newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(this.pageHeight));
            this.ColumnWidth = newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(this.ColumnWidth));
            this.ColumnGaps = newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(this.ColumnGaps));

            var m = this.Margins;
            this.margins = new StiMargins(
                newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(m.Left)),
                newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(m.Right)),
                newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(m.Top)),
                newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(m.Bottom)));

            foreach (StiComponent comp in this.Components)
                comp.Convert(oldUnit, newUnit, isReportSnapshot);
        }
        #endregion

        #region IStiResetPageNumber
        /// <summary>
        /// Gets or sets a value which indicates that the page numbers start again from this page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageAdditional")]
        public bool ResetPageNumber { get; set; }
        #endregion

        #region Tree
        private StiReport report;
        /// <summary>
        /// Gets or sets the report to which the page belongs.
        /// </summary>
        [Browsable(false)]
        public override StiReport Report
        {
            get
            {
                return report;
            }
            set
            {
                report = value;
            }
        }

        /// <summary>
        /// A page is its own page.
        /// </summary>
        [Browsable(false)]
        public override StiPage Page
        {
            get
            {
                return this;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets the unit of the report of the page; a page without a report uses centimeters. A dashboard measures in
        /// hundredths of an inch whatever the report's unit (its viewers, elements and size editor take it so).
        /// </summary>
        [Browsable(false)]
        public StiUnit Unit => IsDashboard ? StiUnit.HundredthsOfInch : Report?.Unit ?? ReportUnit ?? StiUnit.Centimeters;

        private double zoom = 1d;
        /// <summary>
        /// Gets or sets the zoom with which the page is shown: the zoom of the designer info of its report.
        /// </summary>
        [Browsable(false)]
        public double Zoom
        {
            get
            {
                return Report?.Info != null ? Report.Info.Zoom : zoom;
            }
            set
            {
                if (Report?.Info != null)
                    Report.Info.Zoom = value;
                else
                    zoom = value;
            }
        }

        /// <summary>
        /// Gets the step of the designer grid in the unit of the page; a page without a report
        /// uses centimeters, whose step is 0.2.
        /// </summary>
        [Browsable(false)]
        public double GridSize => Report?.Info != null ? (IsDashboard ? Report.Info.GridSizeHundredthsOfInch : Report.Info.GridSize) : 0.2d;

        /// <summary>
        /// Gets a value which indicates that the page is a dashboard.
        /// </summary>
        [Browsable(false)]
        public bool IsDashboard => this is IStiDashboard;

        /// <summary>
        /// Gets a value which indicates that the page is an ordinary report page.
        /// </summary>
        [Browsable(false)]
        public bool IsPage => !IsDashboard;

        /// <summary>
        /// Gets a value which indicates that the page holds a form of the forms designer.
        /// </summary>
        [Browsable(false)]
        public bool IsFormContainer => this is Report.Design.Forms.StiFormContainer;

        /// <summary>
        /// Gets or sets the index of the page in the rendered report.
        /// </summary>
        [Browsable(false)]
        public int PageIndex { get; set; }

        /// <summary>
        /// The index of the page among its report's rendered pages; -1 when it is not one of them.
        /// </summary>
        public int GetRenderedPageIndex()
        {
            return Report?.RenderedPages?.IndexOf(this) ?? -1;
        }

        private StiComponentsCollection selectedComponents;
        /// <summary>
        /// Gets the components which are selected on the page in the designer.
        /// </summary>
        [Browsable(false)]
        public StiComponentsCollection SelectedComponents
        {
            get
            {
                return selectedComponents ?? (selectedComponents = new StiComponentsCollection(null));
            }
            set
            {
                selectedComponents = value;
            }
        }

        /// <summary>
        /// Gets or sets the rectangle of the selection frame in the designer, in the report unit.
        /// </summary>
        [Browsable(false)]
        public RectangleD SelectedRectangle { get; set; } = RectangleD.Empty;

        /// <summary>
        /// Gets or sets how far the content of the page reaches beyond the page in the designer.
        /// </summary>
        [Browsable(false)]
        public RectangleD OffsetRectangle { get; set; } = RectangleD.Empty;

        /// <summary>
        /// Clears the selection of all components of the page and the selection frame.
        /// </summary>
        public override void ResetSelection()
        {
            this.Reset();
            foreach (StiComponent comp in GetComponents())
                comp.Reset();

            SelectedComponents.Clear();
            SelectedRectangle = RectangleD.Empty;
        }
        #endregion

        #region Paper
        private double pageWidth = 21d;
        /// <summary>
        /// Gets or sets the width of the paper, in the report unit.
        /// </summary>
        [StiSerializable]
        [StiCategory("Page")]
        [StiOrder(100)]
        [Description("Gets or sets the width of the paper.")]
        public virtual double PageWidth
        {
            get
            {
                return pageWidth;
            }
            set
            {
                pageWidth = value;
            }
        }

        private double pageHeight = 29.7d;
        /// <summary>
        /// Gets or sets the height of the paper, in the report unit.
        /// </summary>
        [StiSerializable]
        [StiCategory("Page")]
        [StiOrder(110)]
        [Description("Gets or sets the height of the paper.")]
        public virtual double PageHeight
        {
            get
            {
                return pageHeight;
            }
            set
            {
                pageHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets the kind of the paper.
        /// </summary>
        [StiSerializable]
        [DefaultValue(PaperKind.A4)]
        [StiCategory("Page")]
        public virtual PaperKind PaperSize { get; set; } = PaperKind.A4;

        /// <summary>
        /// Gets or sets the paper source of the first page when printing.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("PageAdditional")]
        public string PaperSourceOfFirstPage { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the paper source of the other pages when printing.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("PageAdditional")]
        public string PaperSourceOfOtherPages { get; set; } = string.Empty;

        private StiPageOrientation orientation = StiPageOrientation.Portrait;
        /// <summary>
        /// Gets or sets the orientation of the paper; changing it swaps the width and the height of the paper.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiPageOrientation.Portrait)]
        [StiCategory("Page")]
        public virtual StiPageOrientation Orientation
        {
            get
            {
                return orientation;
            }
            set
            {
                if (orientation == value) return;

                orientation = value;

                if (Report == null || !Report.IsSerializing)
                {
                    var width = pageWidth;
                    pageWidth = pageHeight;
                    pageHeight = width;
                }
            }
        }

        private StiMargins margins = new StiMargins(1, 1, 1, 1);
        /// <summary>
        /// Gets or sets the margins of the page, in the report unit.
        /// </summary>
        [StiSerializable]
        [StiCategory("Page")]
        [Description("Gets or sets the margins of the page.")]
        public virtual StiMargins Margins
        {
            get
            {
                return margins;
            }
            set
            {
                margins = value ?? new StiMargins();
            }
        }

        /// <summary>
        /// Gets or sets a value which indicates that the left and right margins are swapped on even pages.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Page")]
        public bool MirrorMargins { get; set; }

        /// <summary>
        /// Gets or sets the number of copies of the page when printing.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1)]
        [StiCategory("PageAdditional")]
        public int NumberOfCopies { get; set; } = 1;

        /// <summary>
        /// Gets or sets a value which indicates that the page is shown from right to left.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageAdditional")]
        public bool RightToLeft { get; set; }

        private StiWatermark watermark = new StiWatermark();
        /// <summary>
        /// Gets or sets the watermark of the page.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Page")]
        [Description("Gets or sets the watermark of the page.")]
        public virtual StiWatermark Watermark
        {
            get
            {
                return watermark;
            }
            set
            {
                watermark = value ?? new StiWatermark();
            }
        }
        #endregion

        #region Layout
        /// <summary>
        /// Gets or sets the printable area of the page: the paper inside the margins, from (0, 0).
        /// </summary>
        [Browsable(false)]
        public override RectangleD ClientRectangle
        {
            get
            {
                return new RectangleD(0, 0,
                    PageWidth - Margins.Left - Margins.Right,
                    PageHeight - Margins.Top - Margins.Bottom);
            }
            set
            {
                PageWidth = value.Width + Margins.Left + Margins.Right;
                PageHeight = value.Height + Margins.Top + Margins.Bottom;
            }
        }

        /// <summary>
        /// Gets the whole paper of the page, margins included.
        /// </summary>
        [Browsable(false)]
        public override RectangleD DisplayRectangle
        {
            get
            {
                return new RectangleD(0, 0, PageWidth, PageHeight);
            }
            set
            {
                PageWidth = value.Width;
                PageHeight = value.Height;
            }
        }

        /// <summary>
        /// Gets or sets the number of the columns of the page; 0 and 1 mean no columns.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [StiCategory("Columns")]
        public virtual int Columns { get; set; }

        /// <summary>
        /// Gets or sets the width of a column; 0 means the width is computed from the page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0d)]
        [StiCategory("Columns")]
        public virtual double ColumnWidth { get; set; }

        /// <summary>
        /// Gets or sets the gap between columns.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0d)]
        [StiCategory("Columns")]
        public virtual double ColumnGaps { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the gap is kept after the last column (as the panel's).
        /// </summary>
        [Browsable(false)]
        public virtual bool GapAfterLastColumn { get; set; }

        /// <summary>
        /// Returns the width of a column: the set column width, or the printable width shared out among the columns.
        /// </summary>
        public double GetColumnWidth()
        {
            if (ColumnWidth != 0) return ColumnWidth;
            if (Columns < 2) return Width;

            return (Width - ColumnGaps * (Columns - 1)) / Columns;
        }

        /// <summary>
        /// Gets or sets a value which indicates that the report title is printed before the page header.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageAdditional")]
        public bool TitleBeforeHeader { get; set; }

        /// <summary>
        /// Gets or sets the number of the page before which printing stops (0: all pages are printed).
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [StiCategory("PageAdditional")]
        public int StopBeforePrint { get; set; }

        /// <summary>
        /// Gets or sets the page's icon (the bytes of an image file) shown on its tab, which the designers edit in its own row.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        [Browsable(false)]
        public byte[] Icon { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the page is stretched to the print area when printing.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageAdditional")]
        public bool StretchToPrintArea { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the page starts on the previous page of the rendered report.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageAdditional")]
        public bool PrintOnPreviousPage { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the headers and footers are taken from the previous page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageAdditional")]
        public bool PrintHeadersFootersFromPreviousPage { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that the page has no height limit when rendering.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageAdditional")]
        public bool UnlimitedHeight { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates that a page of unlimited height is broken into pages when printing.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("PageAdditional")]
        public bool UnlimitedBreakable { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which indicates that the page is shown higher in the designer.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageAdditional")]
        public bool LargeHeight { get; set; }

        /// <summary>
        /// Gets or sets how many times higher the page is shown when LargeHeight is set.
        /// </summary>
        [StiSerializable]
        [DefaultValue(4)]
        [StiCategory("PageAdditional")]
        public int LargeHeightFactor { get; set; } = 4;

        /// <summary>
        /// Gets or sets how many times higher the page is shown for its content in the designer.
        /// </summary>
        [Browsable(false)]
        public int LargeHeightAutoFactor { get; set; } = 1;

        /// <summary>
        /// Gets or sets the number of paper widths on which the page is printed.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1)]
        [StiCategory("PageAdditional")]
        public int SegmentPerWidth { get; set; } = 1;

        /// <summary>
        /// Gets or sets the number of paper heights on which the page is printed.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1)]
        [StiCategory("PageAdditional")]
        public int SegmentPerHeight { get; set; } = 1;

        /// <summary>
        /// Gets or sets whether the grid of the segments (and the page numbers on it) is not drawn.
        /// </summary>
        [Browsable(false)]
        public bool DenyDrawSegmentMode { get; set; }
        #endregion

        #region Render events
        /// <summary>
        /// Occurs when the rendering of the page begins.
        /// </summary>
        public event EventHandler BeginRender;

        /// <summary>
        /// Occurs when a page is rendered.
        /// </summary>
        public event EventHandler Rendering;

        /// <summary>
        /// Occurs when the rendering of the page ends.
        /// </summary>
        public event EventHandler EndRender;

        /// <summary>
        /// Occurs when the rendering of a column of the page begins.
        /// </summary>
        public event EventHandler ColumnBeginRender;

        /// <summary>
        /// Occurs when the rendering of a column of the page ends.
        /// </summary>
        public event EventHandler ColumnEndRender;

        public void InvokeBeginRender()
        {
            BeginRender?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeRendering()
        {
            Rendering?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeEndRender()
        {
            EndRender?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeColumnBeginRender()
        {
            ColumnBeginRender?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeColumnEndRender()
        {
            ColumnEndRender?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Paint events
        /// <summary>
        /// Occurs before a page is painted, with the context the page is painted into.
        /// </summary>
        public static event EventHandler<Stimulsoft.Report.Events.StiPageContextPaintEventArgs> PagePainting;

        /// <summary>
        /// Occurs after a page is painted.
        /// </summary>
        public static event EventHandler<Stimulsoft.Report.Events.StiPageContextPaintEventArgs> PagePainted;

        public static void InvokePagePainting(StiPage sender, Stimulsoft.Report.Events.StiPageContextPaintEventArgs e)
        {
            PagePainting?.Invoke(sender, e);
        }

        public static void InvokePagePainted(StiPage sender, Stimulsoft.Report.Events.StiPageContextPaintEventArgs e)
        {
            PagePainted?.Invoke(sender, e);
        }
        #endregion

        #region Component
        /// <summary>
        /// Gets or sets whether the page is skipped while the report renders (a page which only a drill-down opens).
        /// </summary>
        [Browsable(false)]
        public bool Skip { get; set; }

        public override StiComponentId ComponentId => StiComponentId.StiPage;

        public override string LocalizedName => StiLocalization.Get("Components", "StiPage");

        public override bool CanContainIn(StiComponent component)
        {
            return false;
        }
        #endregion

        #region Constructors
        public StiPage() : this(null)
        {
        }

        public StiPage(StiReport report)
        {
            this.report = report;
            // A page is known by its Guid (the dashboard viewer keeps the report of each page under it).
            NewGuid();

            if (!(Unit is StiCentimetersUnit))
            {
                var centimeters = StiUnit.Centimeters;
                this.pageWidth = Unit.ConvertFromHInches(centimeters.ConvertToHInches(this.pageWidth));
                this.pageHeight = Unit.ConvertFromHInches(centimeters.ConvertToHInches(this.pageHeight));
                this.margins = new StiMargins(
                    Unit.ConvertFromHInches(centimeters.ConvertToHInches(1d)),
                    Unit.ConvertFromHInches(centimeters.ConvertToHInches(1d)),
                    Unit.ConvertFromHInches(centimeters.ConvertToHInches(1d)),
                    Unit.ConvertFromHInches(centimeters.ConvertToHInches(1d)));
            }
        }
        #endregion
    }
}
