/*
 * Defines an infographics image component. It is an image with a title, four serializable
 * infographics coordinates and a display rectangle that scales those coordinates by the report
 * zoom. JSON saving, loading and cloning pass straight to the image base class, and docking and
 * size limits are fixed off. Its designer grid shows an image editor and a level-dependent set of
 * image options, and it names no used data sources.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Design;
using System.Windows.Forms;


using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
namespace Stimulsoft.Report.Components
{
    [StiWpfPainter("Stimulsoft.Report.Painters.StiInfographicsImageWpfPainter, Stimulsoft.Report.Wpf, Version=2017.1.7.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiInfographicsImage : StiImage, IStiInfographicsSize
    {



        /// <summary>
        /// Returns null rather than a list, so a caller must check for null before iterating.
        /// </summary>
        public List<string> RetriveUsedDataSourceNames()
        {
            return null;
        }


        /// <summary>
        /// Returns the base JSON object unchanged; LoadFromJsonObject likewise defers entirely to
        /// the base loader.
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



        #region Properties
        [Browsable(false)]
        public override StiComponentId ComponentId
        {
            get
            {
                return StiComponentId.StiInfographicsImage;
            }
        }

        /// <summary>
        /// The image editor always goes under ComponentEditor. At the Basic level the additional
        /// image group holds only aspect ratio and stretch. Standard and every other level get the
        /// same five options: aspect ratio, multiple factor, rotation, duplicate processing and
        /// stretch.
        /// </summary>
        public override StiPropertyCollection GetProperties(IStiPropertyGrid propertyGrid, StiLevel level)
        {
            var p = propertyGrid.PropertiesHelper;
            StiPropertyCollection propertys = new StiPropertyCollection();

            StiPropertyObject[] props = new StiPropertyObject[] { p.ImageEditor() };
            propertys.Add(StiPropertyCategories.ComponentEditor, props);

            if (level == StiLevel.Basic)
            {
                props = new[] { p.AspectRatio(), p.Stretch() };
            }
            else if (level == StiLevel.Standard)
            {
                props = new[] {
                        p.AspectRatio(),
                        p.MultipleFactor(),
                        p.ImageRotation(),
                        p.ProcessingDuplicates(),
                        p.Stretch()
                    };
            }
            else
            {
                props = new[] {
                        p.AspectRatio(),
                        p.MultipleFactor(),
                        p.ImageRotation(),
                        p.ProcessingDuplicates(),
                        p.Stretch()
                    };
            }
            propertys.Add(StiPropertyCategories.ImageAdditional, props);

            return propertys;
        }

        /// <summary>
        /// Returns null instead of an event collection, so this component lists no events of its
        /// own.
        /// </summary>
        public override StiEventCollection GetEvents(IStiPropertyGrid propertyGrid)
        {
            return null;
        }

        /// <summary>
        /// Position and size of the element in infographics coordinates. They are serialized,
        /// hidden from both property grids and 0 by default.
        /// </summary>
        [Browsable(false), StiBrowsable(false), DefaultValue(0.0)]
        [StiSerializable]
        public double InfographicsLeft { get; set; }

        /// <summary>
        /// Title text, empty by default and serialized. Unlike the coordinates, it is not hidden
        /// from the grid by attributes.
        /// </summary>
        [DefaultValue("")]
        [StiSerializable]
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

        [Browsable(false), StiBrowsable(false), DefaultValue(0.0), StiSerializable]
        public double InfographicsTop { get; set; }

        [StiBrowsable(false), StiSerializable, DefaultValue(0.0), Browsable(false)]
        public double InfographicsWidth { get; set; }

        [Browsable(false), DefaultValue(0.0), StiSerializable, StiBrowsable(false)]
        public double InfographicsHeight { get; set; }

        /// <summary>
        /// Gets the infographics area of the element as it is shown: its position and size at the zoom of the report.
        /// </summary>
        [Browsable(false)]
        public RectangleD InfographicsDisplayRectangle
        {
            // Each coordinate is multiplied by Report.Info.Zoom, or by 1 when no report is
            // attached. For example, left 10, top 20, width 100 and height 50 at zoom 1.5 give 15,
            // 30, 150 and 75.
            get
            {
                var zoom = Report != null ? Report.Info.Zoom : 1d;
                return new RectangleD(InfographicsLeft * zoom, InfographicsTop * zoom, InfographicsWidth * zoom, InfographicsHeight * zoom);
            }
        }

        /// <summary>
        /// The setter discards the value, so the image never docks, and the forced value is not
        /// serialized.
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

        /// <summary>
        /// Both size limits read as SizeD.Empty and ignore assignments, so any limit set on this
        /// component is dropped.
        /// </summary>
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
        /// Passes straight through to the base rectangle; the override exists here only to carry
        /// StiNonSerialized.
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

        private string infographicsTitle = string.Empty;
        #endregion


        #region Methods
        /// <summary>
        /// Cloning adds nothing beyond the base image clone.
        /// </summary>
        public override object Clone(bool cloneProperties)
        {
            return base.Clone(cloneProperties);
        }


        public override StiComponent CreateNew()
        {
            return new StiInfographicsImage();
        }
        #endregion
        public StiInfographicsImage()
            : this(RectangleD.Empty)
        { }

        /// <summary>
        /// Only the base image is set up here; the coordinates start at 0 and the title starts
        /// empty.
        /// </summary>
        public StiInfographicsImage(RectangleD rect)
            : base(rect)
        {

        }
    }
}
