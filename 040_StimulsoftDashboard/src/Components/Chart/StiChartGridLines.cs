/*
 * Abstract base for chart grid-line settings: a color shared by all subclasses plus a Visible flag
 * and IsDefault check that each subclass defines. It writes and reads the color and Visible flag
 * as JSON, and clones by memberwise copy. The Order enum feeds the StiOrder attribute that ranks
 * Color in the designer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using System.Drawing.Design;


namespace Stimulsoft.Dashboard.Components.Chart
{
	[TypeConverter(typeof(StiUniversalConverter))]
	public abstract class StiChartGridLines : ICloneable, IStiJsonReportObject, IStiDefault
    {
        #region Enums

        /// <summary>
        /// Sort keys for designer ordering; Color is 1 and Visible is 2.
        /// </summary>
        public enum Order
        {
            Color = 1,
            Visible = 2
        }

        #endregion

        #region Methods

        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

			// Transparent is passed as the default here, matching the property's initializer and
			// ShouldSerializeColor.
			jObject.AddPropertyColor("Color", Color, Color.Transparent);
			jObject.AddPropertyBool("Visible", Visible, false, true);

			return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            // Properties other than Color and Visible are ignored, and absent ones leave the
            // current values untouched.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Color":
                        Color = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "Visible":
                        Visible = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }

        public Object Clone()
        {
            // MemberwiseClone copies the runtime subclass, so the cast to this base type always
            // succeeds and subclass fields come along.
            return this.MemberwiseClone() as StiChartGridLines;
        }

		#endregion

		#region Must Override
		/// <summary>
		/// Each subclass provides its own storage for Visible; SaveToJsonObject and
		/// LoadFromJsonObject reach it through this declaration.
		/// </summary>
		public abstract bool Visible
        {
            get;
            set;
        }

        [Browsable(false)]
        public abstract bool IsDefault
        {
            get;
        }
        #endregion

        #region Properties

        [StiSerializable]
        [Description("Gets or sets color which will be used for drawing major grid lines.")]
        [StiOrder((int)Order.Color)]
        [StiCategory("Common")]
        [TypeConverter(typeof(Stimulsoft.Base.Drawing.Design.StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color Color { get; set; } = Color.Transparent;

        /// <summary>
        /// Serialization is skipped while Color still equals Transparent, the same value as the
        /// DefaultValue attribute.
        /// </summary>
        private bool ShouldSerializeColor()
        {
            return this.Color != Color.Transparent;
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Protected because only subclasses can create instances.
        /// </summary>
        protected StiChartGridLines()
        {
        }
        #endregion
    }
}
