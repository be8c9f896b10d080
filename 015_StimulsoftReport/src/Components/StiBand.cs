using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The base class of all bands: a container docked across its page, which can grow and shrink
    /// between its minimal and maximal height.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Components.Design.StiBandDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfBandDesigner, Stimulsoft.Report.WpfDesign")]
    [Stimulsoft.Report.Painters.StiGdiPainter(typeof(Stimulsoft.Report.Painters.StiBandGdiPainter))]
    [Stimulsoft.Report.Painters.StiWpfPainter("Stimulsoft.Report.Painters.StiBandWpfPainter, Stimulsoft.Report.Wpf")]
    public abstract class StiBand : StiContainer, IStiResetPageNumber
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            // A band grows by default: only a band that does not grow says so.
            jObject.Remove("CanGrow");
            jObject.AddPropertyBool("CanGrow", CanGrow, true);
            jObject.AddPropertyDouble("MinHeight", MinHeight);
            jObject.AddPropertyDouble("MaxHeight", MaxHeight);
            jObject.AddPropertyBool("ResetPageNumber", ResetPageNumber);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var jProp in jObject.Properties())
            {
                switch (jProp.Name)
                {
                    case "MinHeight":
                        this.MinHeight = jProp.Value.ToObject<double>();
                        break;

                    case "MaxHeight":
                        this.MaxHeight = jProp.Value.ToObject<double>();
                        break;

                    case "ResetPageNumber":
                        this.ResetPageNumber = jProp.Value.ToObject<bool>();
                        break;
                }
            }
        }
        #endregion

        #region IStiUnitConvert
        public override void Convert(StiUnit oldUnit, StiUnit newUnit, bool isReportSnapshot = false)
        {
            base.Convert(oldUnit, newUnit, isReportSnapshot);

            this.MinHeight = newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(this.MinHeight));
            this.MaxHeight = newUnit.ConvertFromHInches(oldUnit.ConvertToHInches(this.MaxHeight));
        }
        #endregion

        #region IStiResetPageNumber
        /// <summary>
        /// Gets or sets a value which indicates that the page numbers start again after this band.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("PageColumnBreak")]
        public virtual bool ResetPageNumber { get; set; }
        #endregion

        #region IStiCanGrow
        /// <summary>
        /// Gets or sets a value which indicates whether the band grows with its components; bands grow by default.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Behavior")]
        public override bool CanGrow
        {
            get
            {
                return base.CanGrow;
            }
            set
            {
                base.CanGrow = value;
            }
        }
        #endregion

        #region Position
        /// <summary>
        /// Bands are docked to the top of their container.
        /// </summary>
        [DefaultValue(StiDockStyle.Top)]
        public override StiDockStyle DockStyle
        {
            get
            {
                return IsCross ? StiDockStyle.Left : StiDockStyle.Top;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the minimal height of the band; 0 means no limit.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0d)]
        [StiCategory("Position")]
        public virtual double MinHeight { get; set; }

        /// <summary>
        /// Gets or sets the maximal height of the band; 0 means no limit.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0d)]
        [StiCategory("Position")]
        public virtual double MaxHeight { get; set; }

        public override RectangleD DefaultClientRectangle => new RectangleD(0, 0, 100, 30);
        #endregion

        #region Interaction
        protected override StiInteraction CreateInteraction()
        {
            return new StiBandInteraction();
        }
        #endregion

        #region Designer
        /// <summary>
        /// Gets the start color of the header of the band in the designer.
        /// </summary>
        [Browsable(false)]
        public virtual Color HeaderStartColor => Color.FromArgb(239, 239, 239);

        /// <summary>
        /// Gets the end color of the header of the band in the designer.
        /// </summary>
        [Browsable(false)]
        public virtual Color HeaderEndColor => Color.FromArgb(212, 212, 212);

        /// <summary>
        /// Gets the height of the title strip of the band in the designer, in hundredths of an inch.
        /// </summary>
        [Browsable(false)]
        public virtual double HeaderSize => 16;

        /// <summary>
        /// Gets the space, in the report unit, that the title strip takes above the band in the designer (the
        /// docking leaves it free), on the page's grid (at least one step) so the band starts on a grid line:
        /// none for cross bands, outside the designer or with the headers hidden.
        /// </summary>
        [Browsable(false)]
        public double HeaderSpace => !IsCross && IsDesigning && Report.Info.ShowHeaders && Page != null ? System.Math.Max(Page.GridSize, StiAlignValue.AlignToGrid(Page.Unit.ConvertFromHInches(HeaderSize), Page.GridSize, true)) : 0;

        /// <summary>
        /// The band is selected by its title strip too.
        /// </summary>
        public override RectangleD SelectRectangle
        {
            get
            {
                var rect = base.SelectRectangle;
                return new RectangleD(rect.X, rect.Y - HeaderSpace, rect.Width, rect.Height + HeaderSpace);
            }
        }

        /// <summary>
        /// Returns the title of the band in the designer: its kind and its name.
        /// </summary>
        public virtual string GetHeaderText()
        {
            return string.Format("{0}; {1}", LocalizedName, Name);
        }

        public override StiToolboxCategory ToolboxCategory => IsCross ? StiToolboxCategory.Cross : StiToolboxCategory.Bands;

        public override string LocalizedCategory => StiLocalization.Get("Report", IsCross ? "CrossBands" : "Bands");

        public override bool CanContainIn(StiComponent component)
        {
            if (IsCross)
                return component is StiContainer && !(component is StiBand && !((StiBand)component).IsCross) && component != this;

            return component is StiPage || (component is StiContainer && !(component is StiBand) && component != this);
        }
        #endregion

        #region Constructors
        protected StiBand() : this(RectangleD.Empty)
        {
        }

        protected StiBand(RectangleD rect) : base(rect)
        {
            CanGrow = true;
        }
        #endregion
    }
}
