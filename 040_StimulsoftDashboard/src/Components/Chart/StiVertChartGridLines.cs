/*
 * Vertical chart grid lines that override Visible and IsDefault from StiChartGridLines. An
 * instance counts as default only while Color is Transparent and Visible is false, so setting
 * either one makes IsDefault return false.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;

namespace Stimulsoft.Dashboard.Components.Chart
{
	public class StiVertChartGridLines : StiChartGridLines
	{
		#region Properties
		/// <summary>
		/// Sets a value indicating whether gridlines will be visible.
		/// </summary>
		[StiSerializable]
		[DefaultValue(false)]
		[Description("Gets or sets visibility of major grid lines.")]
		[TypeConverter(typeof(StiBoolConverter))]
		[Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		[StiOrder(2)]
        [StiCategory("Common")]
		public override bool Visible { get; set; }

        [Browsable(false)]
        public override bool IsDefault =>
            (this.Color == Color.Transparent) &&
            (this.Visible == false);
        #endregion

        #region Methods
        public StiVertChartGridLines()
		{
		}

		/// <summary>
		/// Carries the GridLinesVert name for StiUniversalConstructor and sets both the inherited
		/// Color and the overridden Visible.
		/// </summary>
		[StiUniversalConstructor("GridLinesVert")]
        public StiVertChartGridLines(Color color, bool visible)
		{
			this.Color = color;
			this.Visible = visible;
		}
		#endregion
	}
}
