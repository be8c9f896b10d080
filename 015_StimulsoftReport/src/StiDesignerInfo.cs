using System.ComponentModel;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The settings of the designer that a report keeps while it is designed: zoom, grid,
    /// rulers and what the components show. They are not saved with the template.
    /// </summary>
    public class StiDesignerInfo
    {
        #region Properties
        /// <summary>
        /// Gets the report the settings belong to.
        /// </summary>
        [Browsable(false)]
        public StiReport Report { get; set; }

        /// <summary>
        /// Gets or sets the zoom of the designed page; 1 is 100%.
        /// </summary>
        public double Zoom { get; set; } = 1;

        /// <summary>
        /// Gets or sets the style dragged from the style designer onto the page (the page drops it on a component).
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public StiBaseStyle DraggingStyle { get; set; }

        public bool ShowGrid { get; set; } = true;

        public StiGridMode GridMode { get; set; } = StiGridMode.Lines;

        public bool AlignToGrid { get; set; } = true;

        /// <summary>
        /// Gets or sets whether components without a fill are filled with a light color in the
        /// designer.
        /// </summary>
        public bool FillComponent { get; set; } = true;

        private bool showHeaders = true;
        /// <summary>
        /// Gets or sets whether the bands show their title strips in the designer. The strips take space
        /// above the bands, so the pages of a designed report dock again when it changes.
        /// </summary>
        public bool ShowHeaders
        {
            get
            {
                return showHeaders;
            }
            set
            {
                if (showHeaders == value) return;
                showHeaders = value;
                if (Report != null && Report.IsDesigning)
                    foreach (Components.StiPage page in Report.Pages) page.DockToContainer();
            }
        }

        public bool ShowRulers { get; set; } = true;

        public bool ShowOrder { get; set; }

        public bool ShowDimensionLines { get; set; } = true;

        public bool ShowSmartGuides { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the interactive markers of components (sorting, drill-down,
        /// collapsing) are shown.
        /// </summary>
        public bool ShowInteractive { get; set; } = true;

        public bool QuickInfoOverlay { get; set; } = true;

        public bool DrawMarkersWhenMoving { get; set; } = true;

        public bool UseComponentColor { get; set; } = true;

        /// <summary>
        /// Gets or sets whether bands are filled with their colors in the designer.
        /// </summary>
        public bool FillBands { get; set; } = true;

        /// <summary>
        /// Gets or sets whether cross bands are filled with their colors in the designer.
        /// </summary>
        public bool FillCrossBands { get; set; } = true;

        /// <summary>
        /// Gets or sets whether containers are filled with their colors in the designer.
        /// </summary>
        public bool FillContainer { get; set; } = true;

        /// <summary>
        /// Gets or sets how the markers of the selected components are drawn.
        /// </summary>
        public Components.StiMarkersStyle MarkersStyle { get; set; } = Components.StiMarkersStyle.Corners;

        /// <summary>
        /// Gets or sets whether components with events show a marker.
        /// </summary>
        public bool DrawEventMarkers { get; set; } = true;

        /// <summary>
        /// Gets or sets what the components show as quick information.
        /// </summary>
        public Design.StiQuickInfoType QuickInfoType { get; set; } = Design.StiQuickInfoType.ShowContent;

        /// <summary>
        /// Gets or sets the format in which a new report is saved.
        /// </summary>
        public SaveLoad.StiReportSaveFormatId DefaultSaveFormat { get; set; } = SaveLoad.StiReportSaveFormatId.XmlTemplate;

        /// <summary>
        /// Gets or sets the component being dragged onto the page (from the toolbox or the dictionary).
        /// </summary>
        [Browsable(false)]
        public Components.StiComponent DraggingComponent { get; set; }

        /// <summary>
        /// Gets or sets the label component dragged together with a component from the dictionary.
        /// </summary>
        [Browsable(false)]
        public Components.StiComponent DraggingLabelComponent { get; set; }

        /// <summary>
        /// Gets or sets whether new components get names in the language of the designer.
        /// </summary>
        public bool GenerateLocalizedName { get; set; }

        /// <summary>
        /// Gets or sets whether the code of the report is saved beside the template.
        /// </summary>
        public bool AutoSaveReportToReportClass { get; set; }

        public bool UseLastFormat { get; set; } = true;

        public bool RunDesignerAfterInsert { get; set; } = true;

        public bool EnableAutoSaveMode { get; set; } = true;

        /// <summary>
        /// Gets or sets the minutes between automatic saves.
        /// </summary>
        public int AutoSaveInterval { get; set; } = 15;

        public StiViewMode ViewMode { get; set; } = StiViewMode.Normal;

        /// <summary>
        /// Gets or sets whether components are being moved with the mouse.
        /// </summary>
        [Browsable(false)]
        public bool IsComponentsMoving { get; set; }

        /// <summary>
        /// Gets or sets whether a table is being edited.
        /// </summary>
        [Browsable(false)]
        public bool IsTableMode { get; set; }

        /// <summary>
        /// Gets or sets the action the designer's select tool performs now (moving, resizing, selecting).
        /// </summary>
        [Browsable(false)]
        public Stimulsoft.Base.Drawing.StiAction CurrentAction { get; set; }

        /// <summary>
        /// Gets or sets whether components are drawn as in the designer even outside it.
        /// </summary>
        [Browsable(false)]
        public bool ForceDesigningMode { get; set; }
        #endregion

        #region Properties.Grid
        public double GridSizeCentimetres { get; set; } = 0.2;

        public double GridSizeMillimeters { get; set; } = 2;

        public double GridSizeInch { get; set; } = 0.1;

        public double GridSizeHundredthsOfInch { get; set; } = 10;

        public double GridSizePixels { get; set; } = 8;

        /// <summary>
        /// Gets or sets the step of the grid in the unit of the report.
        /// </summary>
        public double GridSize
        {
            get
            {
                switch (Report?.ReportUnit)
                {
                    case StiReportUnitType.Millimeters:
                        return GridSizeMillimeters;

                    case StiReportUnitType.Inches:
                        return GridSizeInch;

                    case StiReportUnitType.HundredthsOfInch:
                        return GridSizeHundredthsOfInch;

                    default:
                        return GridSizeCentimetres;
                }
            }
            set
            {
                switch (Report?.ReportUnit)
                {
                    case StiReportUnitType.Millimeters:
                        GridSizeMillimeters = value;
                        break;

                    case StiReportUnitType.Inches:
                        GridSizeInch = value;
                        break;

                    case StiReportUnitType.HundredthsOfInch:
                        GridSizeHundredthsOfInch = value;
                        break;

                    default:
                        GridSizeCentimetres = value;
                        break;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the light color with which a component without a fill is filled in the designer:
        /// its color made translucent.
        /// </summary>
        public System.Drawing.Color GetFillColor(System.Drawing.Color color)
        {
            return System.Drawing.Color.FromArgb(50, color);
        }
        #endregion

        #region Constructors
        public StiDesignerInfo(StiReport report)
        {
            this.Report = report;
        }
        #endregion
    }
}
