using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Interactions
{
    /// <summary>
    /// The interaction of a table element: besides a tooltip, a hyperlink or a drill-down of a clicked row, the user may filter, sort and select its columns in the viewer; DrillDownFiltered drills down into the rows of the clicked value, FullRowSelect selects whole rows.
    /// </summary>
    [TypeConverter(typeof(StiTableDashboardInteractionConverter))]
    public class StiTableDashboardInteraction : StiDashboardInteraction, IStiInteractionLayout, IStiTableDashboardInteraction, IStiAllowUserFilteringDashboardInteraction, IStiAllowUserSortingDashboardInteraction
    {
        #region Methods
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyBool(nameof(AllowUserFiltering), AllowUserFiltering, true);
            jObject.AddPropertyBool(nameof(AllowUserSorting), AllowUserSorting, true);
            jObject.AddPropertyBool(nameof(AllowUserColumnSelection), AllowUserColumnSelection, false);
            jObject.AddPropertyBool(nameof(DrillDownFiltered), DrillDownFiltered, false);
            jObject.AddPropertyBool(nameof(FullRowSelect), FullRowSelect, false);
            jObject
                .AddPropertyBool(nameof(ShowFullScreenButton), ShowFullScreenButton, true)
                .AddPropertyBool(nameof(ShowSaveButton), ShowSaveButton, true)
                .AddPropertyBool(nameof(ShowViewDataButton), ShowViewDataButton, true)
                .AddPropertyStringNullOrEmpty(nameof(FileName), FileName)
                .AddPropertyStringNullOrEmpty(nameof(HeaderText), HeaderText)
                .AddPropertyStringNullOrEmpty(nameof(FooterText), FooterText);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(AllowUserFiltering):
                        this.AllowUserFiltering = property.DeserializeBool();
                        break;

                    case nameof(AllowUserSorting):
                        this.AllowUserSorting = property.DeserializeBool();
                        break;

                    case nameof(AllowUserColumnSelection):
                        this.AllowUserColumnSelection = property.DeserializeBool();
                        break;

                    case nameof(DrillDownFiltered):
                        this.DrillDownFiltered = property.DeserializeBool();
                        break;

                    case nameof(FullRowSelect):
                        this.FullRowSelect = property.DeserializeBool();
                        break;

                    case nameof(ShowFullScreenButton):
                        this.ShowFullScreenButton = property.DeserializeBool();
                        break;

                    case nameof(ShowSaveButton):
                        this.ShowSaveButton = property.DeserializeBool();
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

        #region Properties
        public override StiInteractionIdent Ident { get; } = StiInteractionIdent.Table;

        internal override StiAvailableInteractionOnHover AvailableOnHover => StiAvailableInteractionOnHover.ShowToolTip | StiAvailableInteractionOnHover.ShowHyperlink;

        internal override StiAvailableInteractionOnClick AvailableOnClick => StiAvailableInteractionOnClick.ShowDashboard | StiAvailableInteractionOnClick.OpenHyperlink | StiAvailableInteractionOnClick.ApplyFilter | StiAvailableInteractionOnClick.DrillDown;

        internal override StiAvailableInteractionOnDataManipulation AvailableOnDataManipulation => StiAvailableInteractionOnDataManipulation.AllowSorting | StiAvailableInteractionOnDataManipulation.AllowFiltering | StiAvailableInteractionOnDataManipulation.AllowColumnSelection;

        [DefaultValue(true)]
        [StiSerializable]
        public bool AllowUserFiltering { get; set; } = true;

        [DefaultValue(true)]
        [StiSerializable]
        public bool AllowUserSorting { get; set; } = true;

        [DefaultValue(false)]
        [StiSerializable]
        public bool AllowUserColumnSelection { get; set; }

        [DefaultValue(false)]
        [StiSerializable]
        public bool DrillDownFiltered { get; set; }

        [DefaultValue(false)]
        [StiSerializable]
        public bool FullRowSelect { get; set; }

        [DefaultValue(null)]
        [StiSerializable]
        public string FileName { get; set; }

        [DefaultValue(null)]
        [StiSerializable]
        public string HeaderText { get; set; }

        [DefaultValue(null)]
        [StiSerializable]
        public string FooterText { get; set; }

        [DefaultValue(true)]
        [StiSerializable]
        public bool ShowFullScreenButton { get; set; } = true;

        [DefaultValue(true)]
        [StiSerializable]
        public bool ShowSaveButton { get; set; } = true;

        [DefaultValue(true)]
        [StiSerializable]
        public bool ShowViewDataButton { get; set; } = true;

        [Browsable(false)]
        public bool IsDefaultLayout =>
            ShowFullScreenButton &&
            ShowSaveButton &&
            ShowViewDataButton &&
            FileName == null &&
            HeaderText == null &&
            FooterText == null;
        [Browsable(false)]
        public override bool IsDefault =>
            AllowUserFiltering == true &&
            AllowUserSorting == true &&
            AllowUserColumnSelection == false &&
            DrillDownFiltered == false &&
            FullRowSelect == false &&
            IsDefaultLayout &&
            base.IsDefault;
        #endregion

        public StiTableDashboardInteraction()
        {
        }

        public StiTableDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, StiInteractionOpenHyperlinkDestination hyperlinkDestination, string toolTip, string hyperlink, string drillDownPageKey, List<StiDashboardDrillDownParameter> drillDownParameters, bool allowUserFiltering, bool allowUserSorting, bool allowUserColumnSelection, string fileName, string headerText, string footerText, bool showFullScreenButton, bool showSaveButton, bool showViewDataButton, bool drillDownFiltered, bool fullRowSelect)
            : base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
            this.AllowUserFiltering = allowUserFiltering;
            this.AllowUserSorting = allowUserSorting;
            this.AllowUserColumnSelection = allowUserColumnSelection;
            this.FileName = fileName;
            this.HeaderText = headerText;
            this.FooterText = footerText;
            this.ShowFullScreenButton = showFullScreenButton;
            this.ShowSaveButton = showSaveButton;
            this.ShowViewDataButton = showViewDataButton;
            this.DrillDownFiltered = drillDownFiltered;
            this.FullRowSelect = fullRowSelect;
        }

        public StiTableDashboardInteraction(StiInteractionOnHover onHover, StiInteractionOnClick onClick, StiInteractionOpenHyperlinkDestination hyperlinkDestination, string toolTip, string hyperlink, string drillDownPageKey, List<StiDashboardDrillDownParameter> drillDownParameters)
            : base(onHover, onClick, hyperlinkDestination, toolTip, hyperlink, drillDownPageKey, drillDownParameters)
        {
        }
    }
}
