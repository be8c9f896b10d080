using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A band which is printed at the beginning of each group of the data of its data band.
    /// </summary>
    [Stimulsoft.Report.Components.Design.StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfGroupHeaderBandDesigner, Stimulsoft.Report.WpfDesign")]
    public class StiGroupHeaderBand : StiDynamicBand, IStiGroup, IStiKeepGroupTogether, IStiKeepGroupHeaderTogether, IStiPrintOnAllPages, IStiStartNewPage
    {
        #region IStiGroup
        private StiGroupConditionExpression condition;
        /// <summary>
        /// Gets or sets the expression whose value divides the data into groups.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        public virtual StiGroupConditionExpression Condition
        {
            get
            {
                return condition ?? (condition = new StiGroupConditionExpression());
            }
            set
            {
                condition = value;
            }
        }

        /// <summary>
        /// Gets or sets the order of the groups by their condition values.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiGroupSortDirection.Ascending)]
        [StiCategory("Data")]
        public virtual StiGroupSortDirection SortDirection { get; set; } = StiGroupSortDirection.Ascending;
        #endregion

        #region Summary
        private StiGroupSummaryExpression summaryExpression;
        /// <summary>
        /// Gets or sets the expression whose summary orders the groups.
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        public virtual StiGroupSummaryExpression SummaryExpression
        {
            get
            {
                return summaryExpression ?? (summaryExpression = new StiGroupSummaryExpression());
            }
            set
            {
                summaryExpression = value;
            }
        }

        /// <summary>
        /// Gets or sets the kind of the summary which orders the groups.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiGroupSummaryType.Sum)]
        [StiCategory("Data")]
        public virtual StiGroupSummaryType SummaryType { get; set; } = StiGroupSummaryType.Sum;

        /// <summary>
        /// Gets or sets the order of the groups by their summaries; None keeps the order of the condition.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiGroupSortDirection.None)]
        [StiCategory("Data")]
        public virtual StiGroupSortDirection SummarySortDirection { get; set; } = StiGroupSortDirection.None;
        #endregion

        #region IStiKeepGroupTogether
        /// <summary>
        /// Gets or sets a value which indicates that a whole group is kept on one page when it fits.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Behavior")]
        public virtual bool KeepGroupTogether { get; set; }
        #endregion

        #region IStiKeepGroupHeaderTogether
        /// <summary>
        /// Gets or sets a value which indicates that the group header is kept on one page with the first line of its group.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Behavior")]
        public virtual bool KeepGroupHeaderTogether { get; set; } = true;
        #endregion

        #region IStiPrintOnAllPages
        /// <summary>
        /// Gets or sets a value which indicates that the group header is printed again on each page of its group.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Behavior")]
        public virtual bool PrintOnAllPages { get; set; }
        #endregion

        #region IStiStartNewPage
        /// <summary>
        /// Gets or sets a value which indicates that each group starts on a new page.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageColumnBreak")]
        public virtual bool StartNewPage { get; set; }

        /// <summary>
        /// Gets or sets the share of the page (in percent) below which a new page is started.
        /// </summary>
        [StiSerializable]
        [DefaultValue(100f)]
        [StiCategory("PageColumnBreak")]
        public virtual float StartNewPageIfLessThan { get; set; } = 100f;
        #endregion

        #region Render
        /// <summary>
        /// Gets or sets the number of the current group in the rendering.
        /// </summary>
        [Browsable(false)]
        public int Line { get; set; }

        /// <summary>
        /// Occurs when the rendering of a group begins.
        /// </summary>
        public event System.EventHandler BeginRender;

        /// <summary>
        /// Occurs when a group is rendered.
        /// </summary>
        public event System.EventHandler Rendering;

        /// <summary>
        /// Occurs when the rendering of a group ends.
        /// </summary>
        public event System.EventHandler EndRender;

        public void InvokeBeginRender()
        {
            BeginRender?.Invoke(this, System.EventArgs.Empty);
        }

        public void InvokeRendering()
        {
            Rendering?.Invoke(this, System.EventArgs.Empty);
        }

        public void InvokeEndRender()
        {
            EndRender?.Invoke(this, System.EventArgs.Empty);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the data band which the group header divides into groups: the first data band after
        /// it in its container which is not a group header, or null.
        /// </summary>
        public override StiDataBand GetDataBand()
        {
            if (Parent == null) return null;

            var index = Parent.Components.IndexOf(this);
            for (var i = index + 1; i < Parent.Components.Count; i++)
            {
                var comp = Parent.Components[i];
                if (comp is StiDataBand dataBand && dataBand.IsCross == this.IsCross)
                    return dataBand;
            }
            return null;
        }

        public override object Clone(bool cloneProperties, bool cloneComponents)
        {
            var band = (StiGroupHeaderBand)base.Clone(cloneProperties, cloneComponents);

            band.condition = this.condition?.Clone() as StiGroupConditionExpression;
            band.summaryExpression = this.summaryExpression?.Clone() as StiGroupSummaryExpression;

            return band;
        }
        #endregion

        #region Component
        public override StiComponentId ComponentId => StiComponentId.StiGroupHeaderBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiGroupHeaderBand");

        public override int Priority => 25;

        public override int ToolboxPosition => 20;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(255, 228, 232);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(242, 166, 177);
        #endregion

        #region Constructors
        public StiGroupHeaderBand() : this(RectangleD.Empty)
        {
        }

        public StiGroupHeaderBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
