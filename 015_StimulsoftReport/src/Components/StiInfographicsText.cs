/*
 * A rich-text component used as text in infographics and kept off the toolbox. It offers only its
 * text to the property grid, returns no events and reports no used data sources. It keeps its own
 * serialized position and size, from which InfographicsDisplayRectangle derives the zoomed area.
 * As with the table, docking and size limits are fixed and their setters ignore input. JSON save
 * and load pass straight through to the rich-text base.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Export;
using System.Resources;
using Stimulsoft.Report.Components.Design;
using System.Windows.Forms.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Data;

namespace Stimulsoft.Report.Components
{
    [StiContextTool(typeof(IStiShift))]
    [StiContextTool(typeof(IStiComponentDesigner))]
    [StiContextTool(typeof(IStiBreakable))]
    [StiContextTool(typeof(IStiGrowToHeight))]
    [StiContextTool(typeof(IStiCanGrow))]
    [StiContextTool(typeof(IStiCanShrink))]
    [StiContextTool(typeof(IStiEditable))]
    [StiContextTool(typeof(IStiOnlyText))]
    [StiContextTool(typeof(IStiTextOptions))]
    [StiToolbox(true)]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiInfographicsTextWpfPainter, Stimulsoft.Report.Wpf, Version=2017.1.7.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfQuickButton("Stimulsoft.Report.WpfDesign.StiWpfRichTextQuickButton, Stimulsoft.Report.WpfDesign, Version=2017.1.7.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfRichTextDesigner, Stimulsoft.Report.WpfDesign, Version=2017.1.7.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiInfographicsText : StiRichText, IStiInfographicsSize
    {       
        #region IStiDataUsed
        /// <summary>
        /// Returns null rather than an empty list, so a caller gathering data sources from
        /// components must treat null as none.
        /// </summary>
        public List<string> RetriveUsedDataSourceNames()
        {
            return null;
        }
        #endregion

        #region IStiJsonReportObject override
        /// <summary>
        /// Both JSON overrides defer entirely to the rich-text base and add no fields of their own.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
        }
        #endregion       

        [Browsable(false)]
        public override StiComponentId ComponentId
        {
            get
            {
                return StiComponentId.StiInfographicsText;
            }
        }

        /// <summary>
        /// Only the text property is offered, under Main; the title and infographics coordinates
        /// stay out of the grid.
        /// </summary>
        public override StiPropertyCollection GetProperties(IStiPropertyGrid propertyGrid, StiLevel level)
        {
            IStiPropertiesHelper helper = propertyGrid.PropertiesHelper;

            StiPropertyCollection properties = new StiPropertyCollection();

            properties.Add(StiPropertyCategories.Main, helper.Text());

            return properties;
        }

        public override StiEventCollection GetEvents(IStiPropertyGrid propertyGrid)
        {
            // Returns null instead of an empty event collection, so callers must check for null.
            return null;
        }

        [StiSerializable]
        [Browsable(false)]
        [StiBrowsable(false)]
        [DefaultValue(0.0)]
        public double InfographicsLeft { get; set; }

        [StiSerializable]
        [Browsable(false)]
        [StiBrowsable(false)]
        [DefaultValue(0.0)]
        public double InfographicsTop { get; set; }

        [StiSerializable]
        [Browsable(false)]
        [StiBrowsable(false)]
        [DefaultValue(0.0)]
        public double InfographicsWidth { get; set; }

        [StiSerializable]
        [Browsable(false)]
        [StiBrowsable(false)]
        [DefaultValue(0.0)]
        public double InfographicsHeight { get; set; }

        /// <summary>
        /// Gets the infographics area of the text as it is shown: its position and size at the zoom of the report.
        /// </summary>
        [Browsable(false)]
        public RectangleD InfographicsDisplayRectangle
        {
            get
            {
                // Without a report the zoom is 1, so the rectangle equals the stored values. With
                // zoom 2, left 10 and width 50, the display rectangle starts at 20 and is 100
                // wide.
                var zoom = Report != null ? Report.Info.Zoom : 1d;
                return new RectangleD(InfographicsLeft * zoom, InfographicsTop * zoom, InfographicsWidth * zoom, InfographicsHeight * zoom);
            }
        }

        /// <summary>
        /// Docking stays None and assignments are dropped. MinSize and MaxSize below follow the
        /// same pattern with empty sizes, and none of the three is serialized.
        /// </summary>
        [StiNonSerialized]
        public override StiDockStyle DockStyle
        {
            get
            {
                return StiDockStyle.None;
            }
            set
            {
            }
        }

        [StiNonSerialized]
        public override SizeD MinSize
        {
            get
            {
                return SizeD.Empty;
            }
            set
            {
            }
        }

        [StiNonSerialized]
        public override SizeD MaxSize
        {
            get
            {
                return SizeD.Empty;
            }
            set
            {
            }
        }

        /// <summary>
        /// Reads and writes pass straight to the base, and the attribute keeps the rectangle out of
        /// serialization.
        /// </summary>
        [StiNonSerialized]
        public override RectangleD ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
            set
            {
                base.ClientRectangle = value;
            }
        }

		/// <summary>
		/// Starts as an empty string, which matches its DefaultValue attribute.
		/// </summary>
		string infographicsTitle = string.Empty;
        [StiSerializable]
        [DefaultValue("")]
        public string InfographicsTitle
        {
            get
            {
                return this.infographicsTitle;
            }
            set
            {
                this.infographicsTitle = value;
            }
        }

        public override StiComponent CreateNew()
        {
            return new StiInfographicsText();
        }

		public override string LocalizedCategory
		{
			get
			{
				return StiLocalization.Get("Report", "Components");
			}
		}

		public override string LocalizedName
		{
			get
			{
				return StiLocalization.Get("Components", "StiText");
			}
		}

        /// <summary>
        /// Both shorter constructors fall through to the full one with empty text, and with an
        /// empty rectangle when none is given.
        /// </summary>
        public StiInfographicsText()
            : this(RectangleD.Empty, string.Empty)
        {
        }

        public StiInfographicsText(RectangleD rect)
            : this(rect, string.Empty)
        {
        }

        public StiInfographicsText(RectangleD rect, string text)
            : base(rect, text)
        {
            // Hides the text from the toolbox; the table sets the same flag to true.
            PlaceOnToolbox = false;
        }
	}
}
