/*
 * Paints a fixed-size miniature invoice page that previews how a report style colors each band:
 * page header and footer, two title lines, a column header, nine striped data rows, a footer and a
 * summary. The constructor generates the sample row text once, so every repaint shows the same
 * rows. Each Paint runs Build, which first derives the shared factor and borderColor fields from
 * BaseColor and then calls the band painters from top to bottom. Each painter checks its own band
 * flag and falls back to gray text, with a white fill for the boxed rows, when the band is off.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using System.Security.Cryptography;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Hidden from the toolbox by ToolboxItem(false); InitializeComponent pins the size to 217 by
	/// 287, and the text positions below are fixed offsets within that area.
	/// </summary>
	[ToolboxItem(false)]
	public class StiStyleViewReportControl : UserControl
	{
        #region Builder
        /// <summary>
        /// Gray used for a band's text when that band's flag is off.
        /// </summary>
        private Color defaultColor = Color.FromArgb(216, 216, 216);
	    /// <summary>
	    /// Sample texts, 30 entries each, filled once in the constructor; Build reads columnLong
	    /// and columnShort at indexes 1 to 9 and columnPrice at 0 to 12.
	    /// </summary>
	    private List<string> columnLong = new List<string>();
	    private List<string> columnShort = new List<string>();
	    private List<string> columnPrice = new List<string>();

	    /// <summary>
	    /// Gets or sets the base color style.
	    /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color BaseColor { get; set; } = Color.Transparent;

	    /// <summary>
	    /// Gets or sets the max nested level axial this report style.
	    /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int MaxNestedLevel { get; set; } = 1;

	    /// <summary>
	    /// Gets or sets the nested factor axial this report style.
	    /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiNestedFactor NestedFactor { get; set; } = StiNestedFactor.Low;

	    /// <summary>
	    /// Gets or sets whether to use the border axial this style.
	    /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Borders { get; set; } = true;

	    /// <summary>
	    /// Gets or sets whether to use this component.
	    /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool GroupHeader { get; set; } = true;

	    /// <summary>
	    /// Gets or sets whether to use this component.
	    /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool GroupFooter { get; set; } = true;

	    /// <summary>
	    /// Gets or sets whether to use this component.
	    /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Header { get; set; } = true;

	    /// <summary>
	    /// Gets or sets whether to use this component.
	    /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Data { get; set; } = true;

	    /// <summary>
	    /// Gets or sets whether to use this component.
	    /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Footer { get; set; } = true;

	    /// <summary>
	    /// Gets or sets whether to use this component.
	    /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReportTitle { get; set; } = true;

	    /// <summary>
	    /// Gets or sets whether to use this component.
	    /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReportSummary { get; set; } = true;

	    /// <summary>
	    /// Gets or sets whether to use this component.
	    /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PageHeader { get; set; } = true;

	    /// <summary>
	    /// Gets or sets whether to use this component.
	    /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PageFooter { get; set; } = true;

	    /// <summary>
	    /// Set at the start of each Build and read by the band painters, so they only hold
	    /// meaningful values during painting. factor is the mean of BaseColor's R, G and B; above
	    /// 150 the band text uses a darkened base color instead of the base color itself.
	    /// </summary>
	    float factor;
	    Color borderColor;
        #endregion

        public StiStyleViewReportControl()
		{
			// InitializeComponent hooks This_Paint, so painting works from construction on.
			InitializeComponent();
			if (DesignMode) return;

			Random random = new Random();
		    for (var i = 0; i < 30; i++)
		    {
		        // Each row gets a long name of one capital plus 5 to 12 small letters (number is 0
		        // to 7), a short name of one capital plus 4 to 7 small letters (number2 is 0 to
		        // 3), and a price of "$" and two digits.
		        var number = random.Next(8);
		        var number2 = random.Next(4);

                this.columnLong.Add(RandomBigLetter(1) + RandomSmallLetter(12 - number));
                this.columnShort.Add(RandomBigLetter(1) + RandomSmallLetter(7 - number2));
                this.columnPrice.Add("$"+RandomNumber(2));
            }
        }

	    /// <summary>
	    /// Maps NestedFactor to the multiplier for border darkness and band tints: High gives 1.5,
	    /// Normal 1.0, any other value 0.5.
	    /// </summary>
	    float ColorFactor
	    {
	        get
	        {
                if ((StiNestedFactor)this.NestedFactor == StiNestedFactor.High) return 1.5f;
                if ((StiNestedFactor)this.NestedFactor == StiNestedFactor.Normal) return 1.0f;
	            return 0.5f;
	        }
	    }

		private void This_Paint(object sender, PaintEventArgs e)
		{
			Build(e.Graphics);
		}

        void Build(Graphics graphic)
        {
            // A missing or fully transparent base color is replaced with White; this writes the
            // public BaseColor property, so callers see the change after the first paint.
            if (this.BaseColor.IsEmpty || this.BaseColor.A == 0)
                this.BaseColor = Color.White;

            // Clears the whole control with BackColor first, because the painters only draw their
            // own bands.
            using (Brush brush = new SolidBrush(this.BackColor))
                graphic.FillRectangle(brush, 0, 0, Width, Height);

            // Example: BaseColor (200, 220, 240) gives factor 220, so titles use Dark(base, 200);
            // with High nesting borderColor is Dark(base, 150), with Low it is Dark(base, 50).
            this.factor = (this.BaseColor.R + this.BaseColor.G + this.BaseColor.B) / 3f;
            this.borderColor = StiColorUtils.Dark(this.BaseColor, (byte)(100*this.ColorFactor));

            // Page header and footer use the same x, 40 scaled units from the right edge, so the
            // footer sits straight below the header.
            CreatePageHeader("Page 1 of 1", graphic, this.Width - StiScaleUI.XXI(40), StiScaleUI.I10);
            CreatePageFooter("Page 1 of 1", graphic);
            CreateReportTitle("Collection Styles                                                     Stimulsoft", graphic, StiScaleUI.I10, StiScaleUI.YYI(23));
            CreateReportTitle("INVOICE", graphic, StiScaleUI.XXI(90), StiScaleUI.YYI(33));

            // y tracks the top of the next row: the header at 43, each data row 10 below the last,
            // so at unit scale row 9 lands at 133, the footer at 143 and the summary, 12 further
            // down, at 155.
            int y = StiScaleUI.YYI(43);

            CreateHeader("Unit Name                Description         Qty         Item Price              Total", StiScaleUI.I10, y, graphic);
           
            for (var i = 1; i < 10; i++)  
            {
                y = y + StiScaleUI.I10;  
                // Odd rows (1, 3, 5, 7, 9) get the full tint in CreateData and even rows half of
                // it, which produces the stripes.
                bool odd = i % 2 != 0;
                // Prices come from overlapping list slots: row i uses i-1, i and i+3, so row 9
                // reads index 12, inside the 30 entries.
                CreateData(this.columnLong[i], this.columnShort[i], this.columnPrice[i - 1], this.columnPrice[i], this.columnPrice[i + 3], StiScaleUI.I10, y, odd, graphic);
            }

            y = y + StiScaleUI.I10;
            CreateFooter("Items per page: 9", StiScaleUI.I10, y, graphic);

            y = y + StiScaleUI.I12;
            CreateReportSummary("Total: 9562,0", graphic, StiScaleUI.XXI(158), y);
        }

        private void CreatePageHeader(string text, Graphics g, int x, int y)
        {
            Color ftcolor;

            // Text color rule shared by the page header, page footer, title and summary painters:
            // a light base (factor over 150) is darkened by 200, otherwise BaseColor is used as
            // is; gray when the band is off.
            if (this.PageHeader)
                ftcolor = this.factor > 150 ? StiColorUtils.Dark(this.BaseColor, 200) : this.BaseColor;
            else
                ftcolor = this.defaultColor;

            using (var font1 = new Font("Arial", 4))
            {
                using (var drawingBrush = new SolidBrush(ftcolor))
                    g.DrawString(text, font1, drawingBrush, x, y);
            }
        }

        private void CreatePageFooter(string text, Graphics g)
        {
            Color ftcolor;

            if (this.PageFooter)
                ftcolor = this.factor > 150 ? StiColorUtils.Dark(this.BaseColor, 200) : this.BaseColor;
            else
                ftcolor = this.defaultColor;

            // Anchored to the bottom: 17 scaled units above the control's lower edge, so it
            // follows Height.
            int x = (this.Width - StiScaleUI.XXI(40));
            int y = this.Height - StiScaleUI.YYI(17);

            using (var font1 = new Font("Arial", 4))
            {
                using (var drawingBrush = new SolidBrush(ftcolor))
                    g.DrawString(text, font1, drawingBrush, x, y);
            }
        }
        
        private void CreateReportTitle(string text, Graphics g, int x, int y)
        {
            Color ftcolor;

            if (this.ReportTitle)
                ftcolor = this.factor > 150 ? StiColorUtils.Dark(this.BaseColor, 200) : this.BaseColor;
            else
                ftcolor = this.defaultColor;
            
            using (var font1 = new Font("Arial", 5, FontStyle.Bold))
            {
                using (var drawingBrush = new SolidBrush(ftcolor))
                    g.DrawString(text, font1, drawingBrush, x, y);
            }
        }

        private void CreateReportSummary(string text, Graphics g, int x, int y)
        {
            Color ftcolor;

            if (this.ReportSummary)
                ftcolor = this.factor > 150 ? StiColorUtils.Dark(this.BaseColor, 200) : this.BaseColor;
            else
                ftcolor = this.defaultColor;

            using (var drawingBrush = new SolidBrush(ftcolor))
            {
                using (var font = new Font("Arial", 4, FontStyle.Bold))
                    g.DrawString(text, font, drawingBrush, x, y);
            }

            // The separator sits 7 units below the summary text and runs from 10 units in to 15
            // units short of the right edge; it needs both Borders and ReportSummary.
            if (this.Borders && this.ReportSummary)
            {
                using (var p = new Pen(this.borderColor, 1))
                    g.DrawLine(p, StiScaleUI.I10, y + StiScaleUI.I7, this.Width - StiScaleUI.XXI(15), y + StiScaleUI.I7);
            }
        }

        private void CreateHeader(string text, int x, int y, Graphics g)
        {
            Color ftcolor = this.defaultColor;
            var bkcolor = Color.White;
            // The pen starts Transparent, so DrawRectangle leaves no visible border unless both
            // Header and Borders are set.
            Pen p = new Pen(Color.Transparent);

            if (this.Header)
            {
                ftcolor = StiColorUtils.Dark(this.BaseColor, 200);
                bkcolor = StiColorUtils.Light(this.BaseColor, 0);
                if (this.Borders)
                    p = new Pen(this.borderColor);
            }

            // The fill starts one unit inside the border rectangle's top-left corner and ends at
            // its right edge (width minus 24 from x + 1, against width minus 23 from x).
            using (Brush drawingBrush = new SolidBrush(bkcolor))
                g.FillRectangle(drawingBrush, x + StiScaleUI.I1, y + StiScaleUI.I1, this.Width - StiScaleUI.XXI(24), StiScaleUI.YYI(10));
            
            var width = this.Width - StiScaleUI.XXI(23);
            Rectangle r = new Rectangle(x, y, width, StiScaleUI.YYI(10));

            g.DrawRectangle(p, r);

            using (SolidBrush drawingBrush = new SolidBrush(ftcolor))
            {
                using (var font = new Font("Arial", 4, FontStyle.Bold))
                    g.DrawString(text, font, drawingBrush, x + StiScaleUI.I2, y + StiScaleUI.I2);
            }

            // Disposed explicitly because p is picked conditionally instead of being created in a
            // using statement.
            p.Dispose();
        }

        private void CreateFooter(string text, int x, int y, Graphics g)
        {
            Color ftcolor = this.defaultColor;
            var bkcolor = Color.White;
            Pen p = new Pen(Color.Transparent);

            if (this.Footer)
            {
                ftcolor = StiColorUtils.Dark(this.BaseColor, 200);
                // Footer tint is 20 times ColorFactor: 30 for High, 20 for Normal, 10 for Low; the
                // clamp keeps the byte cast in range.
                var colorFactor = (int)(20 * this.ColorFactor);
                if (colorFactor > 255)
                    colorFactor = 255;
                bkcolor = StiColorUtils.Light(this.BaseColor, (byte)colorFactor);
                if (this.Borders)
                    p = new Pen(this.borderColor);
            }

            using (Brush drawingBrush = new SolidBrush(bkcolor))
                g.FillRectangle(drawingBrush, x + StiScaleUI.I1, y + StiScaleUI.I1, this.Width - StiScaleUI.XXI(24), StiScaleUI.YYI(9));
          
            var width = this.Width - StiScaleUI.XXI(23);
            Rectangle r = new Rectangle(x, y, width, StiScaleUI.YYI(10));
            
            g.DrawRectangle(p, r);

            using (SolidBrush drawingBrush = new SolidBrush(ftcolor))
            {
                using (var font = new Font("Arial", 4, FontStyle.Bold))
                    g.DrawString(text, font, drawingBrush, StiScaleUI.XXI(155), y + StiScaleUI.I2);
            }

            p.Dispose();
        }

        private void CreateData(string textLong, string textShort, string textPrice1, string textPrice2,string textPrice3, int x, int y, bool odd, Graphics g)
        {
            // param halves the tint on even rows. Example with High nesting: col is 225, so odd
            // rows get Light(base, 225) and even rows Light(base, 112), since 112.5 is truncated
            // by the byte cast.
            var param = 1.0;
            if (!odd)
                param = 0.5;
           
            Color ftcolor = this.defaultColor;
            Color bkcolor = Color.White;
            // A color rather than a pen here, so the pen can be built in one using block below
            // whichever branch ran.
            Color p = Color.Transparent;
            
            if (this.Data)
            {
                var col = (int)(150 * this.ColorFactor);
                if (col > 255)
                    col = 255;

                bkcolor = StiColorUtils.Light(this.BaseColor, (byte)(col*param));
                ftcolor = StiColorUtils.Dark(this.BaseColor, 200);
                if (this.Borders) p = this.borderColor;
            }

            var width = this.Width - StiScaleUI.XXI(23);
            var r = new Rectangle(x, y, width, StiScaleUI.YYI(10));

            using (var br = new SolidBrush(bkcolor))
                g.FillRectangle(br, x + StiScaleUI.I1, y + StiScaleUI.I1, this.Width - StiScaleUI.XXI(24), StiScaleUI.YYI(10));

            using(Pen drawingPen = new Pen(p))
                g.DrawRectangle(drawingPen, r);

            using (var drawingBrush = new SolidBrush(ftcolor))
            {
                using (var font = new Font("Arial", 4))
                {
                    // Five fixed columns at x 12, 62, 104, 134 and 175 scaled units; only y
                    // changes from row to row.
                    g.DrawString(textLong, font, drawingBrush, StiScaleUI.XXI(12), y + StiScaleUI.I2);
                    g.DrawString(textShort, font, drawingBrush, StiScaleUI.XXI(62), y + StiScaleUI.I2);
                    g.DrawString(textPrice1, font, drawingBrush, StiScaleUI.XXI(104), y + StiScaleUI.I2);
                    g.DrawString(textPrice2, font, drawingBrush, StiScaleUI.XXI(134), y + StiScaleUI.I2);
                    g.DrawString(textPrice3, font, drawingBrush, StiScaleUI.XXI(175), y + StiScaleUI.I2);
                }
            }
        }

        /// <summary>
        /// Builds length letters: for each one it reads a single byte from the cryptographic
        /// generator, seeds a new Random with it and takes index 0 to 24 of the alphabet string,
        /// since Next's upper bound is exclusive. Length 0 returns an empty string; a negative
        /// length throws when the array is created.
        /// </summary>
        public string RandomSmallLetter(int length)
        {
            RandomNumberGenerator random = RandomNumberGenerator.Create();
            char[] oneChar = new char[length];
            string words = "abcdefghijklmnopqrstuvwxyz";
            for (int i = 0; i < length; i++)
            {
                byte[] randomLenth = new byte[1];
                random.GetBytes(randomLenth);

                Random rand = new Random(randomLenth[0]);
                oneChar[i] = words[rand.Next(0, 25)];
            }
            return new string(oneChar);
        }

        /// <summary>
        /// Same scheme as RandomSmallLetter, over the capital-letter string.
        /// </summary>
        public string RandomBigLetter(int length)
        {
            RandomNumberGenerator random = RandomNumberGenerator.Create();
            char[] oneChar = new char[length];
            string words = "ABCEDFGHIJKLMNOPQRSTUVWXYZ";
            for (int i = 0; i < length; i++)
            {
                byte[] randomLenth = new byte[1];
                random.GetBytes(randomLenth);

                Random rand = new Random(randomLenth[0]);
                oneChar[i] = words[rand.Next(0, 25)];
            }
            return new string(oneChar);
        }

        /// <summary>
        /// Same scheme over the digit string, with index 0 to 8; used for the two-digit prices.
        /// </summary>
        public string RandomNumber(int length)
        {
            RandomNumberGenerator random = RandomNumberGenerator.Create();
            char[] oneChar = new char[length];
            string words = "1234567890";
            for (int i = 0; i < length; i++)
            {
                byte[] randomLenth = new byte[1];
                random.GetBytes(randomLenth);

                Random rand = new Random(randomLenth[0]);
                oneChar[i] = words[rand.Next(0, 9)];
            }
            return new string(oneChar);
        }
        #region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on explicit disposal, not from a finalizer; the base
			// control always runs afterwards.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Pins the control at 217 by 287 through equal minimum and maximum sizes, turns on double
		/// buffering so full repaints do not flicker, and hooks Paint to This_Paint.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // StiStyleViewReportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DoubleBuffered = true;
            this.MaximumSize = new System.Drawing.Size(217, 287);
            this.MinimumSize = new System.Drawing.Size(217, 287);
            this.Name = "StiStyleViewReportControl";
            this.Padding = new System.Windows.Forms.Padding(18);
            this.Size = new System.Drawing.Size(215, 285);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.This_Paint);
            this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
