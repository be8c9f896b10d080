/*
 * Describes a dynamic master band with no toolbox item of its own, listed under the cross bands
 * category. Column and row sizes live in two double arrays that are serialized as lists. ColsCount
 * and RowsCount have no setters and are read from those arrays' lengths, so a count changes only
 * when a new array is assigned. Paint lets the base band draw, then leaves early when its
 * rectangle is empty or outside a non-empty clip area.
 */
#region StiTable

#region Using

using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;

using Stimulsoft.Report.Events;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base;
#endregion

namespace Stimulsoft.Report.Components
{
	[StiToolbox(false)]
    [StiServiceBitmapAttribute(typeof(StiTable), "Stimulsoft.Report.Bmp.Components.StiTable.gif")]
    [StiServiceCategoryBitmapAttribute(typeof(StiTable), "Stimulsoft.Report.Bmp.Components.StiTable.gif")]
	public class StiTable : StiDynamicBand
	{
        #region Properties

        #region ToolboxPosition
        /// <summary>
        /// A fixed position for this component among toolbox items.
        /// </summary>
        public override int ToolboxPosition
        {
            get
            {
                return 16;
            }
        }
        #endregion

		#region Priority
		/// <summary>
		/// A fixed priority of 300 for this component type.
		/// </summary>
		public override int Priority
		{
			get
			{
				return 300;
			}
		}
		#endregion

        #region Localization
        public override string LocalizedCategory
        {
            get
            {
                return StiLocalization.Get("Report", "CrossBands");
            }
        }

        public override string LocalizedName
        {
            get
            {
                return StiLocalization.Get("Components", "StiTable");
            }
        }
        #endregion

        #region HeaderColors
        /// <summary>
        /// The header colours are hidden from the property grid and set the band header gradient
        /// from lavender to light steel blue.
        /// </summary>
        [Browsable(false)]
        public override Color HeaderStartColor
        {
            get
            {
                return Color.Lavender;
            }
        }

        [Browsable(false)]
        public override Color HeaderEndColor
        {
            get
            {
                return Color.LightSteelBlue;
            }
        }
        #endregion

		#region ComponentType
		/// <summary>
		/// The band reports itself as a master component.
		/// </summary>
		public override StiComponentType ComponentType
		{
			get
			{
				return StiComponentType.Master;
			}
		}
		#endregion

        #region ColsCount
        /// <summary>
        /// Read-only: the count is the length of ColsWidth, so the default three-element array
        /// gives the DefaultValue of 3.
        /// </summary>
        [StiCategoryAttribute("Table")]
        [Description("")]
        [DefaultValue(3)]
        public virtual int ColsCount
        {
            get
            {
                return ColsWidth.Length;
            }
        }
        /// <summary>
        /// The default sizes 30, 30 and 40 add up to 100.
        /// </summary>
        private double[] colsWidth = new double[]{30, 30, 40};
        #endregion

        #region RowsCount
        [StiCategoryAttribute("Table")]
        [Description("")]
        [DefaultValue(3)]
        public virtual int RowsCount
        {
            get
            {
                // Taken from RowsWidth the same way ColsCount uses ColsWidth, so a new row count
                // needs a new array.
                return RowsWidth.Length;
            }
        }
        private double[] rowsWidth = new double[]{30, 30, 40};
        #endregion

        #region ColsWidth
        /// <summary>
        /// The setter keeps the given array itself, so later edits to that array also change this
        /// band's widths and ColsCount.
        /// </summary>
        [StiCategoryAttribute("Table")]
        [Description("")]
        [StiSerializable(StiSerializationVisibility.List)]
        public virtual double[] ColsWidth
        {
            get
            {
                return this.colsWidth;
            }
            set
            {
                this.colsWidth = value;
            }
        }
        #endregion

        #region RowsWidth
        [StiCategoryAttribute("Table")]
        [Description("")]
        [StiSerializable(StiSerializationVisibility.List)]
        public virtual double[] RowsWidth
        {
            // The array is handed out without copying, so callers that change its elements change
            // the band directly.
            get
            {
                return this.rowsWidth;
            }
            set
            {
                this.rowsWidth = value;
            }
        }
        #endregion

        #endregion

		#region Methods
		/// <summary>
		/// Only the base band is painted; the checks that follow skip zero-size bounds and bounds
		/// that miss a non-empty clip rectangle, while an empty clip rectangle means no clip test.
		/// </summary>
		public override void Paint(StiPaintEventArgs e)
		{
            base.Paint(e);

		    RectangleD bounds = GetPaintRectangle();

			if (bounds.Width <= 0 || bounds.Height <= 0)
				return;

            if (!e.ClipRectangle.IsEmpty && !bounds.IntersectsWith(e.ClipRectangle))
				return;
		}
		#endregion

		#region Constructor
        /// <summary>
        /// Chains to the rectangle constructor with an empty rectangle.
        /// </summary>
        public StiTable()
            : this(RectangleD.Empty)
		{
		}

        public StiTable(RectangleD rect)
            : base(rect)
		{
			// Marks the band for placement on the toolbox after the base band has been set up.
			this.PlaceOnToolbox = true;
		}
		#endregion	
	}
}
#endregion
