/*
 * X axis title that adds a text Direction to StiChartAxisTitle and carries it through JSON and the
 * IsDefault check. Save and load both run the base first and then handle only the Direction key. A
 * document without that key therefore leaves the current direction in place.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.Chart;
using Stimulsoft.Base;

namespace Stimulsoft.Dashboard.Components.Chart
{
	#region XChartAxisTitleConverter
	#endregion
	
	[TypeConverter(typeof(StiUniversalConverter))]
	public class StiXChartAxisTitle : StiChartAxisTitle
	{
		#region Json
		public override JObject SaveToJsonObject(StiJsonSaveMode mode)
		{
			var jObject = base.SaveToJsonObject(mode);

			jObject.AddPropertyEnum("Direction", this.Direction, StiDirection.LeftToRight);

			return jObject;
		}
		
		public override void LoadFromJsonObject(JObject jObject)
		{
			base.LoadFromJsonObject(jObject);

			foreach (var property in jObject.Properties())
			{
				switch (property.Name)
				{
					case "Direction":
						this.Direction = property.DeserializeEnum<StiDirection>();
						break;
				}
			}
		}
		#endregion

		#region Properties.Serialization
		/// <summary>
		/// Gets or sets text direction for title drawing.
		/// </summary>
		[StiSerializable]
		[DefaultValue(StiDirection.LeftToRight)]
		[Description("Gets or set text direction for axis title drawing.")]
		[TypeConverter(typeof(StiEnumConverter))]
		[Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
		[StiOrder(3)]
        [StiCategory("Common")]
        public virtual StiDirection Direction { get; set; }

        /// <summary>
        /// Default only when every base setting is default and Direction is LeftToRight, the same
        /// value SaveToJsonObject passes as the Direction default.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault =>
            base.IsDefault &&
            (this.Direction == StiDirection.LeftToRight);
        #endregion

        #region Methods
        public StiXChartAxisTitle() : base()
		{
		}

        /// <summary>
        /// Every argument except direction goes to the base constructor. Direction is set
        /// afterwards because the base signature has no parameter for it.
        /// </summary>
        [StiUniversalConstructor("Title")]
        public StiXChartAxisTitle(System.Drawing.Font font, string text, Color color, StringAlignment alignment, StiDirection direction, StiTitlePosition position, bool visible) : base(font, text, color, alignment, position, visible)
        {
            this.Direction = direction;
        }
        #endregion
    }
}
