/*
 * A dashboard text element that reuses the report text component and adds its own fill brush,
 * border, margins and a title with its own text, brushes, font, alignment and text options. Most
 * of these settings live in ordinary fields with defaults from their initializers, but the margins
 * sit in the inherited Properties store, so their default comes from the getter and setter. The
 * StiGdiPainter attribute ties the class to its GDI painter type, which reads these settings when
 * drawing. A long block of overrides keeps many inherited layout, printing and text-processing
 * properties out of the property grid. Those overrides only add Browsable(false) and pass both
 * accessors straight to the base class.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Print;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dashboard
{
	/// <summary>
	/// The attribute names the painter type used to draw this element with GDI, so painting code
	/// lives outside this class.
	/// </summary>
	[StiGdiPainter(typeof(Stimulsoft.Report.Painters.Dashboard.StiTextElementGdiPainter))]
	public class StiTextElement : StiText, IStiComponentElement
	{
		/// <summary>
		/// Chains to the rectangle constructor with an empty rectangle, so both construction paths
		/// end up setting the title the same way.
		/// </summary>
		public StiTextElement() : this(RectangleD.Empty)
		{
		}

		/// <summary>
		/// The base constructor runs first with the given rectangle, and the title is set only
		/// after that.
		/// </summary>
		public StiTextElement(RectangleD rect) : base(rect)
		{
			// The field initializer "Title" runs before the base constructor and is then
			// overwritten here by LocalizedName, so a new element normally starts with the
			// localized name as its title.
			titleText = LocalizedName;
		}

        /// <summary>
        /// A solid white brush is created per instance, so two elements never share the same
        /// default brush object.
        /// </summary>
        private Stimulsoft.Base.Drawing.StiBrush elementBrush = new StiSolidBrush(Color.White);
        /// <summary>
        /// Gets or sets a brush to fill the component.
        /// </summary>
        [StiSerializable]
        [StiPropertyLevel(StiLevel.Basic)]        
        public virtual StiBrush ElementBrush
        {
            get
            {
                return elementBrush;
            }
            set
            {
                elementBrush = value;
            }
        }

        /// <summary>
        /// A new border is created per instance, with whatever defaults the StiBorder constructor
        /// gives.
        /// </summary>
        private Stimulsoft.Base.Drawing.StiBorder elementBorder = new StiBorder();
        /// <summary>
		/// Gets or sets element border.
		/// </summary>
        [StiSerializable]
        [StiOrder(120)]
        public virtual StiBorder ElementBorder
        {
            get
            {
                return elementBorder;
            }
            set
            {
                elementBorder = value;
            }
        }

        /// <summary>
        /// Gets or sets element margins.
        /// </summary>
        protected static Object PropertyElementMargins = new Object();
        
        /// <summary>
        /// The value is kept in the inherited Properties store under the static
        /// PropertyElementMargins key, not in a field of this class.
        /// </summary>
        [StiSerializable]
        [StiPropertyLevel(StiLevel.Standard)]
        [Description("Gets or sets element margins.")]
        public StiMargins ElementMargins
        {
            get
            {
                // While no value has been stored, Get hands back a fresh margins object with 10 on
                // every side. Changing that returned object in place therefore may not change what
                // the element keeps.
                return (StiMargins)Properties.Get(PropertyElementMargins, new StiMargins(10, 10, 10, 10));
            }
            set
            {
                // The same 10-on-every-side default is passed to Set as in the getter, so the two
                // literals must be changed together if the default ever moves.
                Properties.Set(PropertyElementMargins, value, new StiMargins(10, 10, 10, 10));
            }
        }

        /// <summary>
        /// This initializer is replaced in the constructor by LocalizedName, so "Title" only shows
        /// up if that assignment is removed.
        /// </summary>
        private string titleText = "Title";
        /// <summary>
        /// Gets or sets text title.
        /// </summary>
        [StiSerializable]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiCategory("Title")]
        [Description("Gets or sets text title.")]
        public virtual string TitleText
        {
            get
            {
                return titleText;
            }
            set
            {
                // The comparison only skips assigning a value equal to the current one. Nothing
                // else, such as an event, depends on whether the value changed.
                if (titleText != value)
                {
                    titleText = value;
                }
            }
        }

        /// <summary>
        /// The title text is drawn in white by default, while TitleBrush below gives the title area
        /// a light gray background.
        /// </summary>
        private Stimulsoft.Base.Drawing.StiBrush titleTextBrush = new StiSolidBrush(Color.White);
        /// <summary>
        /// Gets or sets a brush to draw text title.
        /// </summary>
        [StiSerializable]
        [StiOrder(100)]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiCategory("Title")]
        [Description("Gets or sets a brush to draw text title.")]
        public virtual StiBrush TitleTextBrush
        {
            get
            {
                return titleTextBrush;
            }
            set
            {
                titleTextBrush = value;
            }
        }

        /// <summary>
        /// Each element gets its own StiTextOptions instance, so changing one element's title
        /// options doesn't affect another's.
        /// </summary>
        private StiTextOptions titleTextOptions = new StiTextOptions();
        /// <summary>
        /// Gets or sets options to control of the text title showing.
        /// </summary>
        [StiSerializable]
        [StiOrder(260)]
        [StiPropertyLevel(StiLevel.Professional)]
        [StiCategory("Title")]
        [Description("Gets or sets options to control of the text title showing.")]
        [DefaultValue(null)]
        public virtual StiTextOptions TitleTextOptions
        {
            get
            {
                return titleTextOptions;
            }
            set
            {
                titleTextOptions = value;
            }
        }

        /// <summary>
        /// The title is centered horizontally by default, and the DefaultValue attribute carries
        /// the same Center value as this initializer.
        /// </summary>
        private StiTextHorAlignment titleHorAlignment = StiTextHorAlignment.Center;
		/// <summary>
		/// Gets or sets the title text horizontal alignment.
		/// </summary>
		[StiSerializable]
        [TypeConverter(typeof(StiEnumConverter))]
        [StiOrder(130)]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiCategory("Title")]
        [Description("Gets or sets the title text horizontal alignment.")]
        [DefaultValue(StiTextHorAlignment.Center)]        
		public virtual StiTextHorAlignment TitleHorAlignment
		{
			get
			{
				return titleHorAlignment;
			}
			set
			{
				titleHorAlignment = value;
			}
		}

        /// <summary>
        /// The title is centered vertically by default, and the DefaultValue attribute matches this
        /// initializer.
        /// </summary>
        private StiVertAlignment titleVertAlignment = StiVertAlignment.Center;
        /// <summary>
        /// Gets or sets the vertical alignment of an object.
        /// </summary>
        [StiSerializable]
        [TypeConverter(typeof(StiEnumConverter))]
        [StiOrder(140)]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiCategory("Title")]
        [Description("Gets or sets the vertical alignment of an object.")]
        [DefaultValue(StiVertAlignment.Center)]        
        public virtual StiVertAlignment TitleVertAlignment
        {
            get
            {
                return titleVertAlignment;
            }
            set
            {
                titleVertAlignment = value;
            }
        }

        /// <summary>
        /// The title background is light gray by default, in contrast with the white title text
        /// brush above.
        /// </summary>
        private Stimulsoft.Base.Drawing.StiBrush titleBrush = new StiSolidBrush(Color.LightGray);
        /// <summary>
        /// Gets or sets a brush to draw text title.
        /// </summary>
        [StiSerializable]
        [StiOrder(100)]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiCategory("Title")]
        [Description("Gets or sets a brush to draw text title.")]
        public virtual StiBrush TitleBrush
        {
            get
            {
                return titleBrush;
            }
            set
            {
                titleBrush = value;
            }
        }

        /// <summary>
        /// Each element creates its own Arial 12 font as the title default, separate from the text
        /// font of the base component.
        /// </summary>
        private Font titleFont = new Font("Arial", 12);
        /// <summary>
        /// Gets or sets font of component.
        /// </summary>
        [StiSerializable]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiCategory("Title")]
        [Description("Gets or sets font of title component.")]
        public virtual Font TitleFont
        {
            get
            {
                return titleFont;
            }
            set
            {
                titleFont = value;
            }
        }

        /// <summary>
        /// A fixed 310 replaces whatever position the base class reports, so this element's toolbox
        /// slot doesn't follow StiText.
        /// </summary>
        public override int ToolboxPosition
        {
            get
            {
                return 310;
            }
        }

        #region Make property not browsable
        /// <summary>
        /// Every override from here to the end of the region adds Browsable(false) and forwards get
        /// and set to the base unchanged. The values stay stored, validated and used exactly as in
        /// StiText and are only hidden from the property grid.
        /// </summary>
        [Browsable(false)]
        public override double Left
        {
            get { return base.Left; }
            set { base.Left = value; }
        }
        
        [Browsable(false)]
        public override double Top
        {
            get { return base.Top; }
            set { base.Top = value; }
        }

        /// <summary>
        /// Position and size are hidden along with Left and Top, yet assigning them in code still
        /// moves or resizes the component through the base setters.
        /// </summary>
        [Browsable(false)]
        public override double Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }

        [Browsable(false)]
        public override double Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        [Browsable(false)]
        public override SizeD MinSize
        {
            get { return base.MinSize; }
            set { base.MinSize = value; }
        }

        [Browsable(false)]
        public override SizeD MaxSize
        {
            get { return base.MaxSize; }
            set { base.MaxSize = value; }
        }

        /// <summary>
        /// Conditions are hidden, but the collection is still the base one, so anything set from
        /// code is kept and not cleared here.
        /// </summary>
        [Browsable(false)]
        public override StiConditionsCollection Conditions
        {
            get { return base.Conditions; }
            set { base.Conditions = value; }
        }

        /// <summary>
        /// The style settings ComponentStyle and UseParentStyles are hidden. The element's own
        /// ElementBrush, ElementBorder and title properties above stay visible.
        /// </summary>
        [Browsable(false)]
        public override string ComponentStyle
        {
            get
            {
                return base.ComponentStyle;
            }
            set
            {
                base.ComponentStyle = value;
            }
        }

        [Browsable(false)]
        public override bool UseParentStyles
        {
            get { return base.UseParentStyles; }
            set { base.UseParentStyles = value; }
        }

        /// <summary>
        /// The growth, shrink and docking flags in the following overrides keep their base
        /// behaviour. Only their visibility in the property grid changes.
        /// </summary>
        [Browsable(false)]
        public override bool CanGrow
        {
            get { return base.CanGrow; }
            set { base.CanGrow = value; }
        }

        [Browsable(false)]
        public override bool CanShrink
        {
            get { return base.CanShrink; }
            set { base.CanShrink = value; }
        }

        [Browsable(false)]
        public override bool GrowToHeight
        {
            get { return base.GrowToHeight; }
            set { base.GrowToHeight = value; }
        }

        [Browsable(false)]
        public override StiDockStyle DockStyle
        {
            get { return base.DockStyle; }
            set { base.DockStyle = value; }
        }

        [Browsable(false)]
        public override StiInteraction Interaction
        {
            get { return base.Interaction; }
            set { base.Interaction = value; }
        }

        [Browsable(false)]
        public override bool Printable
        {
            get { return base.Printable; }
            set { base.Printable = value; }
        }


        [Browsable(false)]
        public override StiPrintOnType PrintOn
        {
            get { return base.PrintOn; }
            set { base.PrintOn = value; }
        }

        [Browsable(false)]
        public override StiShiftMode ShiftMode
        {
            get { return base.ShiftMode; }
            set { base.ShiftMode = value; }
        }

        [Browsable(false)]
        public override StiRestrictions Restrictions
        {
            get { return base.Restrictions; }
            set { base.Restrictions = value; }
        }

        [Browsable(false)]
        public override bool Locked
        {
            get { return base.Locked; }
            set { base.Locked = value; }
        }

        [Browsable(false)]
        public override bool Linked
        {
            get { return base.Linked; }
            set { base.Linked = value; }
        }

        [Browsable(false)]
        public override string Alias
        {
            get
            {
                return base.Alias;
            }
            set
            {
                base.Alias = value;
            }
        }

        /// <summary>
        /// The text formatting and processing overrides from here on leave formatting and HTML
        /// handling as StiText does them.
        /// </summary>
        [Browsable(false)]
        public override StiFormatService TextFormat
        {
            get { return base.TextFormat; }
            set { base.TextFormat = value; }
        }

        [Browsable(false)]
        public override bool AllowHtmlTags
        {
            get { return base.AllowHtmlTags; }
            set { base.AllowHtmlTags = value; }
        }

        [Browsable(false)]
        public override bool Editable
        {
            // The longer accessor bodies here and further down behave the same as the one-line
            // forwards above.
            get 
            {
                return base.Editable; 
            }
            set 
            {
                base.Editable = value;                
            }
        }

        [Browsable(false)]
        public override bool HideZeros
        {
            get { return base.HideZeros; }
            set { base.HideZeros = value; }
        }

        [Browsable(false)]
        public override StiPenStyle LinesOfUnderline
        {
            get { return base.LinesOfUnderline; }
            set { base.LinesOfUnderline = value; }
        }

        [Browsable(false)]
        public override int MaxNumberOfLines
        {
            get { return base.MaxNumberOfLines; }
            set { base.MaxNumberOfLines = value; }
        }

        [Browsable(false)]
        public override bool OnlyText
        {
            get { return base.OnlyText; }
            set { base.OnlyText = value; }
        }

        [Browsable(false)]
        public override StiProcessAt ProcessAt
        {
            get { return base.ProcessAt; }
            set { base.ProcessAt = value; }
        }

        [Browsable(false)]
        public override StiProcessingDuplicatesType ProcessingDuplicates
        {
            get { return base.ProcessingDuplicates; }
            set { base.ProcessingDuplicates = value; }
        }

        [Browsable(false)]
        public override string RenderTo
        {
            get { return base.RenderTo; }
            set { base.RenderTo = value; }
        }

        [Browsable(false)]
        public override bool ShrinkFontToFit
        {
            get { return base.ShrinkFontToFit; }
            set { base.ShrinkFontToFit = value; }
        }

        [Browsable(false)]
        public override float ShrinkFontToFitMinimumSize
        {
            get { return base.ShrinkFontToFitMinimumSize; }
            set { base.ShrinkFontToFitMinimumSize = value; }
        }

        [Browsable(false)]
        public override StiTextQuality TextQuality
        {
            get { return base.TextQuality; }
            set { base.TextQuality = value; }
        }

        [Browsable(false)]
        public override bool AutoWidth
        {
            get
            {
                return base.AutoWidth;
            }
            set
            {
                base.AutoWidth = value;
            }
        }

        [Browsable(false)]
        public override bool CanBreak
        {
            get
            {
                return base.CanBreak;
            }
            set
            {
                base.CanBreak = value;
            }
        }

        [Browsable(false)]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// GlobalizedName is hidden the same way, and its value is still read and written through
        /// the base.
        /// </summary>
        [Browsable(false)]
        public override string GlobalizedName
        {
            get
            {
                return base.GlobalizedName;
            }
            set
            {
                base.GlobalizedName = value;
            }
        }

        [Browsable(false)]
        public override StiExcelValueExpression ExcelValue
        {
            get
            {
                return base.ExcelValue;
            }
            set
            {
                base.ExcelValue = value;
            }
        }

        /// <summary>
        /// ExportAsImage is the last hidden member, and like the others it changes nothing about
        /// how export uses the base value.
        /// </summary>
        [Browsable(false)]
        public override bool ExportAsImage
        {
            get
            {
                return base.ExportAsImage;
            }
            set
            {
                base.ExportAsImage = value;
            }
        }
        #endregion
    }
}
