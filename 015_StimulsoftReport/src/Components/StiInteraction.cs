using System;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The interaction of a component in the viewer: its bookmark, hyperlink, tag and tool tip,
    /// sorting by a click on it, and drill-down to a page or a report.
    /// </summary>
    public class StiInteraction : ICloneable, IStiJsonReportObject
    {
        #region ICloneable
        public virtual object Clone()
        {
            var interaction = (StiInteraction)MemberwiseClone();

            interaction.bookmark = this.bookmark?.Clone() as StiBookmarkExpression;
            interaction.hyperlink = this.hyperlink?.Clone() as StiHyperlinkExpression;
            interaction.tag = this.tag?.Clone() as StiTagExpression;
            interaction.toolTip = this.toolTip?.Clone() as StiToolTipExpression;
            interaction.drillDownParameters = new StiDrillDownParameter[10];
            for (var index = 0; index < 10; index++)
                interaction.drillDownParameters[index] = this.drillDownParameters[index]?.Clone() as StiDrillDownParameter;

            return interaction;
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyIdent("Ident", this.GetType().Name);
            jObject.AddPropertyStringNullOrEmpty("Bookmark", Bookmark.Value);
            jObject.AddPropertyStringNullOrEmpty("Hyperlink", Hyperlink.Value);
            jObject.AddPropertyStringNullOrEmpty("Tag", Tag.Value);
            jObject.AddPropertyStringNullOrEmpty("ToolTip", ToolTip.Value);
            jObject.AddPropertyBool("SortingEnabled", SortingEnabled, true);
            jObject.AddPropertyStringNullOrEmpty("SortingColumn", SortingColumn);
            jObject.AddPropertyEnum("SortingDirection", SortingDirection, StiInteractionSortDirection.None);
            jObject.AddPropertyInt("SortingIndex", SortingIndex);
            jObject.AddPropertyBool("DrillDownEnabled", DrillDownEnabled);
            jObject.AddPropertyStringNullOrEmpty("DrillDownReport", DrillDownReport);
            jObject.AddPropertyEnum("DrillDownMode", DrillDownMode, StiDrillDownMode.MultiPage);
            jObject.AddPropertyStringNullOrEmpty("DrillDownPageGuid", DrillDownPageGuid);

            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var jProp in jObject.Properties())
            {
                switch (jProp.Name)
                {
                    case "Bookmark":
                        this.Bookmark = new StiBookmarkExpression(jProp.Value.ToObject<string>());
                        break;

                    case "Hyperlink":
                        this.Hyperlink = new StiHyperlinkExpression(jProp.Value.ToObject<string>());
                        break;

                    case "Tag":
                        this.Tag = new StiTagExpression(jProp.Value.ToObject<string>());
                        break;

                    case "ToolTip":
                        this.ToolTip = new StiToolTipExpression(jProp.Value.ToObject<string>());
                        break;

                    case "SortingEnabled":
                        this.SortingEnabled = jProp.Value.ToObject<bool>();
                        break;

                    case "SortingColumn":
                        this.SortingColumn = jProp.Value.ToObject<string>();
                        break;

                    case "SortingDirection":
                        this.SortingDirection = (StiInteractionSortDirection)Enum.Parse(typeof(StiInteractionSortDirection), jProp.Value.ToObject<string>());
                        break;

                    case "SortingIndex":
                        this.SortingIndex = jProp.Value.ToObject<int>();
                        break;

                    case "DrillDownEnabled":
                        this.DrillDownEnabled = jProp.Value.ToObject<bool>();
                        break;

                    case "DrillDownReport":
                        this.DrillDownReport = jProp.Value.ToObject<string>();
                        break;

                    case "DrillDownMode":
                        this.DrillDownMode = (StiDrillDownMode)Enum.Parse(typeof(StiDrillDownMode), jProp.Value.ToObject<string>());
                        break;

                    case "DrillDownPageGuid":
                        this.DrillDownPageGuid = jProp.Value.ToObject<string>();
                        break;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the component to which the interaction belongs.
        /// </summary>
        [Browsable(false)]
        public StiComponent ParentComponent { get; set; }

        /// <summary>
        /// Gets a value which indicates that the interaction holds only default values.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsDefault =>
            string.IsNullOrEmpty(Bookmark.Value) &&
            string.IsNullOrEmpty(Hyperlink.Value) &&
            string.IsNullOrEmpty(Tag.Value) &&
            string.IsNullOrEmpty(ToolTip.Value) &&
            SortingEnabled &&
            string.IsNullOrEmpty(SortingColumn) &&
            !DrillDownEnabled &&
            string.IsNullOrEmpty(DrillDownReport) &&
            string.IsNullOrEmpty(DrillDownPageGuid);

        /// <summary>
        /// Gets a value which indicates that the interaction holds only default values, its sorting direction and
        /// drill-down mode too (the designer marks its interaction button otherwise).
        /// </summary>
        [Browsable(false)]
        public bool IsDefaultExt =>
            IsDefault &&
            SortingDirection == StiInteractionSortDirection.None &&
            DrillDownMode == StiDrillDownMode.MultiPage;

        private StiBookmarkExpression bookmark;
        /// <summary>
        /// Gets or sets the expression of the bookmark which the component shows in the viewer.
        /// </summary>
        [StiSerializable]
        public virtual StiBookmarkExpression Bookmark
        {
            get
            {
                return bookmark ?? (bookmark = new StiBookmarkExpression());
            }
            set
            {
                bookmark = value;
            }
        }

        private StiHyperlinkExpression hyperlink;
        /// <summary>
        /// Gets or sets the expression of the hyperlink which a click on the component opens.
        /// </summary>
        [StiSerializable]
        public virtual StiHyperlinkExpression Hyperlink
        {
            get
            {
                return hyperlink ?? (hyperlink = new StiHyperlinkExpression());
            }
            set
            {
                hyperlink = value;
            }
        }

        private StiTagExpression tag;
        /// <summary>
        /// Gets or sets the expression of the tag of the component in the viewer.
        /// </summary>
        [StiSerializable]
        public virtual StiTagExpression Tag
        {
            get
            {
                return tag ?? (tag = new StiTagExpression());
            }
            set
            {
                tag = value;
            }
        }

        private StiToolTipExpression toolTip;
        /// <summary>
        /// Gets or sets the expression of the tool tip of the component in the viewer.
        /// </summary>
        [StiSerializable]
        public virtual StiToolTipExpression ToolTip
        {
            get
            {
                return toolTip ?? (toolTip = new StiToolTipExpression());
            }
            set
            {
                toolTip = value;
            }
        }
        #endregion

        #region Sorting
        /// <summary>
        /// Gets or sets a value which indicates that a click on the component sorts the data.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public virtual bool SortingEnabled { get; set; } = true;

        /// <summary>
        /// Gets or sets the column by which a click sorts: the name of the data band, a dot and the column path.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public virtual string SortingColumn { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the current direction of the sorting.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiInteractionSortDirection.None)]
        public virtual StiInteractionSortDirection SortingDirection { get; set; } = StiInteractionSortDirection.None;

        /// <summary>
        /// Gets or sets the place of this sorting among the sortings of the band.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        public virtual int SortingIndex { get; set; }

        /// <summary>
        /// Returns the name of the data band which the sorting column names, or an empty string.
        /// </summary>
        public string GetSortDataBandName()
        {
            if (string.IsNullOrEmpty(SortingColumn)) return string.Empty;

            var index = SortingColumn.IndexOf('.');
            return index < 0 ? SortingColumn : SortingColumn.Substring(0, index);
        }

        /// <summary>
        /// Returns the column path of the sorting column, without the name of the data band.
        /// </summary>
        public string GetSortColumnsString()
        {
            if (string.IsNullOrEmpty(SortingColumn)) return string.Empty;

            var index = SortingColumn.IndexOf('.');
            return index < 0 ? string.Empty : SortingColumn.Substring(index + 1);
        }

        /// <summary>
        /// Returns the parts of the column path of the sorting column.
        /// </summary>
        public string[] GetSortColumns()
        {
            var columns = GetSortColumnsString();
            return string.IsNullOrEmpty(columns) ? new string[0] : columns.Split('.');
        }
        #endregion

        #region Drill-down
        /// <summary>
        /// Gets or sets a value which indicates that a click on the component drills down.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public virtual bool DrillDownEnabled { get; set; }

        /// <summary>
        /// Gets or sets the path of the report which the drill-down opens.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public virtual string DrillDownReport { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets whether the drill-down shows one page or many.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiDrillDownMode.MultiPage)]
        public virtual StiDrillDownMode DrillDownMode { get; set; } = StiDrillDownMode.MultiPage;

        /// <summary>
        /// Gets or sets the unique identifier of the page which the drill-down opens.
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        [Browsable(false)]
        public string DrillDownPageGuid { get; set; }

        /// <summary>
        /// Gets or sets the page which the drill-down opens, found among the pages of the report by its identifier.
        /// </summary>
        private StiDrillDownParameter[] drillDownParameters = new StiDrillDownParameter[10];

        /// <summary>
        /// Clears the ten drill-down parameters (each back to no name and no value).
        /// </summary>
        public void ResetParametersToDefaultState()
        {
            drillDownParameters = new StiDrillDownParameter[10];
        }

        private StiDrillDownParameter GetDrillDownParameter(int index)
        {
            return drillDownParameters[index] ?? (drillDownParameters[index] = new StiDrillDownParameter());
        }

        /// <summary>
        /// Gets or sets the parameters (up to ten) which the drill-down hands on to the page or report it opens.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        public StiDrillDownParameter DrillDownParameter1
        {
            get => GetDrillDownParameter(0);
            set => drillDownParameters[0] = value;
        }

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiDrillDownParameter DrillDownParameter2
        {
            get => GetDrillDownParameter(1);
            set => drillDownParameters[1] = value;
        }

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiDrillDownParameter DrillDownParameter3
        {
            get => GetDrillDownParameter(2);
            set => drillDownParameters[2] = value;
        }

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiDrillDownParameter DrillDownParameter4
        {
            get => GetDrillDownParameter(3);
            set => drillDownParameters[3] = value;
        }

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiDrillDownParameter DrillDownParameter5
        {
            get => GetDrillDownParameter(4);
            set => drillDownParameters[4] = value;
        }

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiDrillDownParameter DrillDownParameter6
        {
            get => GetDrillDownParameter(5);
            set => drillDownParameters[5] = value;
        }

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiDrillDownParameter DrillDownParameter7
        {
            get => GetDrillDownParameter(6);
            set => drillDownParameters[6] = value;
        }

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiDrillDownParameter DrillDownParameter8
        {
            get => GetDrillDownParameter(7);
            set => drillDownParameters[7] = value;
        }

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiDrillDownParameter DrillDownParameter9
        {
            get => GetDrillDownParameter(8);
            set => drillDownParameters[8] = value;
        }

        [StiSerializable(StiSerializationVisibility.Class)]
        public StiDrillDownParameter DrillDownParameter10
        {
            get => GetDrillDownParameter(9);
            set => drillDownParameters[9] = value;
        }

        [Browsable(false)]
        public virtual StiPage DrillDownPage
        {
            get
            {
                var report = ParentComponent?.Report;
                if (report == null || string.IsNullOrEmpty(DrillDownPageGuid)) return null;

                foreach (StiPage page in report.Pages)
                {
                    if (page.Guid == DrillDownPageGuid) return page;
                }
                return null;
            }
            set
            {
                if (value == null)
                {
                    DrillDownPageGuid = null;
                    return;
                }

                if (value.Guid == null)
                    value.NewGuid();

                DrillDownPageGuid = value.Guid;
            }
        }
        #endregion
    }
}
