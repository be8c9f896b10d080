#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// The base class of the styles of a report. A style has a name (components name their style
    /// by it), takes its look from a component and gives it to components, and draws a preview
    /// of itself for the designer.
    /// </summary>
    public abstract class StiBaseStyle : Stimulsoft.Base.Services.StiService, ICloneable, IStiName, IStiJsonReportObject
    {
        #region ICloneable
        /// <summary>
        /// Returns a copy of the style.
        /// </summary>
        public override object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        #region IStiJsonReportObject
        /// <summary>
        /// Writes the class (as Ident) and the properties of the style.
        /// </summary>
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            jObject.AddPropertyIdent("Ident", this.GetType().Name);
            jObject.AddPropertyStringNullOrEmpty("Name", Name);
            jObject.AddPropertyStringNullOrEmpty("Description", Description);
            jObject.AddPropertyStringNullOrEmpty("CollectionName", CollectionName);

            return jObject;
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Name":
                        this.Name = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Description":
                        this.Description = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "CollectionName":
                        this.CollectionName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the name of the style.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the description of the style.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the name of the group of styles that the style belongs to.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string CollectionName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the conditions that say which components the style is meant for. The style editors read them on
        /// any style; the report's styles (StiStyle) keep and write them, the others have none.
        /// </summary>
        [Browsable(false)]
        public virtual StiStyleConditionsCollection Conditions { get; set; }

        /// <summary>
        /// The name the style's previews show on dashboards and screens; null where the style has none (its name, or
        /// its service name, is shown then), empty to show none.
        /// </summary>
        [Browsable(false)]
        public virtual string DashboardName => null;

        /// <summary>
        /// A style is no switched service: the property grids of the styles do not show the switch.
        /// </summary>
        [Browsable(false)]
        public override bool ServiceEnabled
        {
            get
            {
                return base.ServiceEnabled;
            }
            set
            {
                base.ServiceEnabled = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Takes the elements of the look of the component into the style.
        /// </summary>
        public abstract void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements);

        /// <summary>
        /// Gives the look of the style to the component.
        /// </summary>
        public abstract void SetStyleToComponent(StiComponent component);

        /// <summary>
        /// Returns a style that holds the look of the component (its font, border, brush, text brush and text
        /// options), as the designer's style tool and the last used format take it from a component.
        /// </summary>
        public static StiBaseStyle GetStyle(StiComponent component)
        {
            var style = new StiStyle();
            if (component != null)
                style.GetStyleFromComponent(component, StiStyleElements.All);
            return style;
        }

        /// <summary>
        /// Draws a preview of the style: a white box with the name of the style.
        /// </summary>
        /// <param name="g">Graphics to draw on.</param>
        /// <param name="rect">Rectangle of the preview.</param>
        /// <param name="paintValue">When true, the style is drawn as the small value box of a property grid, without its name.</param>
        /// <param name="paintImage">When true, the style may draw its image.</param>
        public virtual void DrawStyle(Graphics g, Rectangle rect, bool paintValue, bool paintImage)
        {
            g.FillRectangle(Brushes.White, rect);
            g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

            if (paintValue) return;

            using (var font = new Font("Arial", 8f))
            using (var format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags |= StringFormatFlags.NoWrap;
                g.DrawString(Name, font, Brushes.Black, rect, format);
            }
        }

        /// <summary>
        /// Draws the preview of the style (with its name and image) in the rectangle; nothing where there is no style.
        /// </summary>
        public static void DrawStyle(Graphics g, Rectangle rect, StiBaseStyle style)
        {
            style?.DrawStyle(g, rect, false, true);
        }

        /// <summary>
        /// Draws the style as an item of a list: the selection's back where the state is selected, then the style.
        /// </summary>
        public static void DrawStyle(Graphics g, Rectangle rect, StiBaseStyle style, DrawItemState state, bool paintValue, bool paintImage)
        {
            if ((state & DrawItemState.Selected) > 0)
            {
                using (var brush = new SolidBrush(SystemColors.Highlight))
                    g.FillRectangle(brush, rect);

                rect.Inflate(-2, -2);
            }

            style?.DrawStyle(g, rect, paintValue, paintImage);
        }

        /// <summary>
        /// Whether the style has the same kind and settings as this one; the name and the description count only
        /// where compareName and compareDescription say.
        /// </summary>
        /// <summary>
        /// Draws the box of a style (its preview) in the rectangle; nothing where there is no style.
        /// </summary>
        public static void DrawBox(Graphics g, Rectangle rect, StiBaseStyle style, bool paintValue, bool paintImage)
        {
            style?.DrawStyle(g, rect, paintValue, paintImage);
        }

        public bool Equals(StiBaseStyle style, bool compareName, bool compareDescription)
        {
            if (style == null || style.GetType() != this.GetType()) return false;

            var jThis = this.SaveToJsonObject(StiJsonSaveMode.Report);
            var jStyle = style.SaveToJsonObject(StiJsonSaveMode.Report);

            if (!compareName)
            {
                jThis.Remove("Name");
                jStyle.Remove("Name");
            }

            if (!compareDescription)
            {
                jThis.Remove("Description");
                jStyle.Remove("Description");
            }

            return JToken.DeepEquals(jThis, jStyle);
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region this
        protected StiBaseStyle() : this(string.Empty)
        {
        }

        protected StiBaseStyle(string name)
        {
            this.Name = name ?? string.Empty;
        }
        #endregion
    }
}
