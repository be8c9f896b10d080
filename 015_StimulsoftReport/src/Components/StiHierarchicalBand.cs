using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A data band which prints its rows as a tree: each row under the row whose key its master key holds.
    /// </summary>
    public class StiHierarchicalBand : StiDataBand
    {
        #region Hierarchy
        /// <summary>
        /// Gets or sets the column which holds the key of a row.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Hierarchical")]
        public virtual string KeyDataColumn { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the column which holds the key of the parent row of a row.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Hierarchical")]
        public virtual string MasterKeyDataColumn { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the value of the parent key which the rows of the first level have.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Hierarchical")]
        public virtual string ParentValue { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the indent of each level of the hierarchy.
        /// </summary>
        [StiSerializable]
        [DefaultValue(20d)]
        [StiCategory("Hierarchical")]
        public virtual double Indent { get; set; } = 20d;

        /// <summary>
        /// Gets or sets the names of the header bands of the levels, separated by semicolons.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Hierarchical")]
        [Editor("Stimulsoft.Report.Components.Design.StiHeadersEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public virtual string Headers { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the names of the footer bands of the levels, separated by semicolons.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Hierarchical")]
        public virtual string Footers { get; set; } = string.Empty;
        #endregion

        #region Component
        public override StiComponentId ComponentId => StiComponentId.StiHierarchicalBand;

        public override string LocalizedName => StiLocalization.Get("Components", "StiHierarchicalBand");

        public override int Priority => 25;

        public override int ToolboxPosition => 26;

        [Browsable(false)]
        public override Color HeaderStartColor => Color.FromArgb(225, 234, 247);

        [Browsable(false)]
        public override Color HeaderEndColor => Color.FromArgb(162, 190, 230);
        #endregion

        #region Constructors
        public StiHierarchicalBand() : this(RectangleD.Empty)
        {
        }

        public StiHierarchicalBand(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
