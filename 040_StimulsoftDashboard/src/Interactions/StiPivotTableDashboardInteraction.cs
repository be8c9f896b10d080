using Color = System.Drawing.Color;
using ColorConverter = System.Drawing.ColorConverter;
using Stimulsoft.Base;
using Stimulsoft.Data.Engine;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using System.ComponentModel;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Data;
using Stimulsoft.Dashboard.Interactions.Design;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;

namespace Stimulsoft.Dashboard.Interactions
{
    /// <summary>
    /// Represents the interaction of the widget of the StiPivotTableWidget.
    /// </summary>
    [TypeConverter(typeof(StiPivotTableDashboardInteractionConverter))]
    public class StiPivotTableDashboardInteraction : StiDashboardInteraction,
        IStiInteractionLayout, IStiInteractionPivotLayout
    {
        #region Methods
        /// <summary>
        /// Saves object to a json object.
        /// </summary>
        /// <param name="mode">A mode of saving object properties.</param>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // The base class writes the shared click, hover and drill-down settings first; the
            // properties below are added to the same object.
            var jObject = base.SaveToJsonObject(mode);

            // Each button flag is written only when it differs from its default of true, and each
            // text only when it is not null or empty, so an all-default layout adds nothing here.
            jObject
                .AddPropertyBool(nameof(ShowFullScreenButton), ShowFullScreenButton, true)
                .AddPropertyBool(nameof(ShowExpandAllButton), ShowExpandAllButton, true)
                .AddPropertyBool(nameof(ShowCollapseAllButton), ShowCollapseAllButton, true)
                .AddPropertyBool(nameof(ShowSaveButton), ShowSaveButton, true)
                .AddPropertyBool(nameof(ShowViewDataButton), ShowViewDataButton, true)
                .AddPropertyStringNullOrEmpty(nameof(FileName), FileName)
                .AddPropertyStringNullOrEmpty(nameof(HeaderText), HeaderText)
                .AddPropertyStringNullOrEmpty(nameof(FooterText), FooterText);

            return jObject;
        }

        /// <summary>
        /// Loads object from a json object.
        /// </summary>
        public override void LoadFromJsonObject(JObject jObject)
        {
            // The base class reads its own properties first; this loop then picks out only the
            // layout names and ignores every other property.
            base.LoadFromJsonObject(jObject);

            // A property absent from the JSON leaves the current value untouched, so a missing
            // button flag stays true on a freshly constructed object.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(ShowFullScreenButton):
                        this.ShowFullScreenButton = property.DeserializeBool();
                        break;

                    case nameof(ShowSaveButton):
                        this.ShowSaveButton = property.DeserializeBool();
                        break;

                    case nameof(ShowExpandAllButton):
                        this.ShowExpandAllButton = property.DeserializeBool();
                        break;

                    case nameof(ShowCollapseAllButton):
                        this.ShowCollapseAllButton = property.DeserializeBool();
                        break;

                    case nameof(ShowViewDataButton):
                        this.ShowViewDataButton = property.DeserializeBool();
                        break;

                    case nameof(FileName):
                        this.FileName = property.DeserializeString();
                        break;

                    case nameof(HeaderText):
                        this.HeaderText = property.DeserializeString();
                        break;

                    case nameof(FooterText):
                        this.FooterText = property.DeserializeString();
                        break;
                }
            }
        }
        #endregion

        #region IStiInteractionLayout
        /// <summary>
        /// Gets or sets the file name for export.
        /// </summary>
        [DefaultValue(null)]
        [StiSerializable]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets header text.
        /// </summary>
        [DefaultValue(null)]
        [StiSerializable]
        public string HeaderText { get; set; }

        /// <summary>
        /// Gets or sets footer text.
        /// </summary>
        [DefaultValue(null)]
        [StiSerializable]
        public string FooterText { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// The pivot table as a whole offers no click action; clicks on its row and summary cells
        /// are handled by the item and summary interactions below.
        /// </summary>
        internal override StiAvailableInteractionOnClick AvailableOnClick => StiAvailableInteractionOnClick.None;
        
        [Browsable(false)]
        internal override StiAvailableInteractionOnHover AvailableOnHover =>
            StiAvailableInteractionOnHover.None;
        
        [Browsable(false)]
        internal override StiAvailableInteractionOnDataManipulation AvailableOnDataManipulation => StiAvailableInteractionOnDataManipulation.None;
        
        /// <summary>
        /// True only when every toolbar button is visible and no export text is set. An empty
        /// string counts as not default here, even though saving drops it.
        /// </summary>
        public bool IsDefaultLayout =>
            ShowFullScreenButton &&
            ShowSaveButton &&
            ShowViewDataButton &&
            ShowExpandAllButton &&
            ShowCollapseAllButton &&
            FileName == null &&
            HeaderText == null &&
            FooterText == null;
        
        /// <summary>
        /// Only the layout counts for the pivot table itself, because click, hover and data
        /// manipulation are all unavailable for this widget.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault => IsDefaultLayout;
        
        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.PivotTable;
        
        /// <summary>
        /// Gets or sets a value indicating whether the button of displaying a widget in full screen mode should be visible in the widget.
        /// </summary>
        [DefaultValue(true)]
        [StiSerializable]
        public bool ShowFullScreenButton { get; set; } = true;
        
        /// <summary>
        /// Gets or sets a value indicating whether the button of displaying the underlying data should be visible in the widget.
        /// </summary>
        [DefaultValue(true)]
        [StiSerializable]
        public bool ShowViewDataButton { get; set; } = true;
        
        /// <summary>
        /// Gets or sets a value indicating whether the button of saving a widget should be visible in the widget.
        /// </summary>
        [DefaultValue(true)]
        [StiSerializable]
        public bool ShowSaveButton { get; set; } = true;
        
        /// <summary>
        /// Gets or sets a value indicating whether the button of expanding all data should be visible in the widget.
        /// </summary>
        [DefaultValue(true)]
        [StiSerializable]
        public bool ShowExpandAllButton { get; set; } = true;
        
        /// <summary>
        /// Gets or sets a value indicating whether the button of collapsing all data should be visible in the widget.
        /// </summary>
        [DefaultValue(true)]
        [StiSerializable]
        public bool ShowCollapseAllButton { get; set; } = true;
        #endregion

        #region Constructor
        public StiPivotTableDashboardInteraction()
        {
        }

        /// <summary>
        /// Sets every layout option at once. Note that the argument order differs from the order of
        /// the assignments below, so callers must follow the parameter names.
        /// </summary>
        public StiPivotTableDashboardInteraction(string fileName, string headerText, string footerText, bool fullScreenButton, bool saveButton, bool viewDataButton, bool expandAllButton, bool collapseAllButton)
        {
            this.FileName = fileName;
            this.HeaderText = headerText;
            this.FooterText = footerText;
            this.ShowFullScreenButton = fullScreenButton;
            this.ShowSaveButton = saveButton;
            this.ShowViewDataButton = viewDataButton;
            this.ShowCollapseAllButton = collapseAllButton;
            this.ShowExpandAllButton = expandAllButton;
        }
        #endregion
    }

    /// <summary>
    /// Interaction for a row or column item cell of a pivot table: only hyperlink clicks are
    /// available and no hover behaviour.
    /// </summary>
    public class StiPivotTableItemDashboardInteraction : StiDashboardInteraction
    {
        #region Properties
        internal override StiAvailableInteractionOnClick AvailableOnClick => StiAvailableInteractionOnClick.OpenHyperlink;
        internal override StiAvailableInteractionOnHover AvailableOnHover => StiAvailableInteractionOnHover.None;
        
        /// <summary>
        /// Gets or sets a value indicating how a user selects a widget element or a widget.
        /// </summary>
        [DefaultValue(StiInteractionOnHover.None)]
        public override StiInteractionOnHover OnHover { get; set; }
        /// <summary>
        /// OnHover is written out only when it is not None, the declared default.
        /// </summary>
        protected override bool ShouldSerializeOnHover()
        {
            return this.OnHover != StiInteractionOnHover.None;
        }
        
        /// <summary>
        /// Gets or sets a value indicating how a user selects a widget element or a widget.
        /// </summary>
        [DefaultValue(StiInteractionOnClick.None)]
        public override StiInteractionOnClick OnClick { get; set; }
        protected override bool ShouldSerializeOnClick()
        {
            return this.OnClick != StiInteractionOnClick.None;
        }

        /// <summary>
        /// Default means no click or hover action, a local hyperlink destination, no hyperlink,
        /// page key or tooltip, and an empty but non-null drill-down parameter list. A null list
        /// makes this false.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault =>
            !this.ShouldSerializeOnHover() &&
            !this.ShouldSerializeOnClick() &&
            this.HyperlinkDestination == StiInteractionOpenHyperlinkDestination.Local &&
            string.IsNullOrEmpty(this.Hyperlink) &&
            string.IsNullOrEmpty(this.DrillDownPageKey) &&
            this.DrillDownParameters != null && this.DrillDownParameters.Count == 0 &&
            string.IsNullOrEmpty(this.ToolTip);

        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.PivotNode;
        #endregion

        #region Constructor
        public StiPivotTableItemDashboardInteraction()
        {
        }

        public StiPivotTableItemDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, StiInteractionOpenHyperlinkDestination hyperlinkDestination, string toolTip, string hyperlink, string drillDownPageKey, List<StiDashboardDrillDownParameter> drillDownParameters)
            : base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
        }
        #endregion
    }

    /// <summary>
    /// Interaction for a pivot summary cell: it allows hyperlink clicks and, unlike item cells,
    /// tooltips on hover.
    /// </summary>
    public class StiPivotTableSummaryDashboardInteraction : StiDashboardInteraction
    {
        #region Properties
        internal override StiAvailableInteractionOnClick AvailableOnClick => StiAvailableInteractionOnClick.OpenHyperlink;
        internal override StiAvailableInteractionOnHover AvailableOnHover => StiAvailableInteractionOnHover.ShowToolTip;
        
        /// <summary>
        /// Gets or sets a value indicating how a user selects a widget element or a widget.
        /// </summary>
        [DefaultValue(StiInteractionOnHover.None)]
        public override StiInteractionOnHover OnHover { get; set; }
        protected override bool ShouldSerializeOnHover()
        {
            return this.OnHover != StiInteractionOnHover.None;
        }
        
        /// <summary>
        /// Gets or sets a value indicating how a user selects a widget element or a widget.
        /// </summary>
        [DefaultValue(StiInteractionOnClick.None)]
        public override StiInteractionOnClick OnClick { get; set; }
        protected override bool ShouldSerializeOnClick()
        {
            return this.OnClick != StiInteractionOnClick.None;
        }

        /// <summary>
        /// Uses the same defaults test as the item cell interaction, including the requirement that
        /// the drill-down parameter list be non-null and empty.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault =>
            !this.ShouldSerializeOnHover() &&
            !this.ShouldSerializeOnClick() &&
            this.HyperlinkDestination == StiInteractionOpenHyperlinkDestination.Local &&
            string.IsNullOrEmpty(this.Hyperlink) &&
            string.IsNullOrEmpty(this.DrillDownPageKey) &&
            this.DrillDownParameters != null && this.DrillDownParameters.Count == 0 &&
            string.IsNullOrEmpty(this.ToolTip);
        
        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.PivotSummaryCell;
        #endregion

        #region Constructor
        public StiPivotTableSummaryDashboardInteraction()
        {
        }

        public StiPivotTableSummaryDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, StiInteractionOpenHyperlinkDestination hyperlinkDestination, string toolTip, string hyperlink, string drillDownPageKey, List<StiDashboardDrillDownParameter> drillDownParameters)
            : base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
        }
        #endregion
    }
}
