/*
 * Shows the images of one math formula group as a grid of buttons and reports which formula the
 * pointer is over. The layout is built once, the first time the control gets its bounds. Each
 * image resource becomes a rectangle that wraps to a new row when it would pass the usable width,
 * and the control's height is raised to fit all rows. Mouse moves hit-test those rectangles to set
 * CurrentFormula. Painting redraws every button and outlines the hovered one, darker while the
 * mouse is pressed. Clicks only raise FormulaClick, so handlers read CurrentFormula to learn which
 * formula was picked.
 */
#region using

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.MathFormula;
using Stimulsoft.Report.Design.Images;

#endregion

namespace Stimulsoft.Report.Design.Components
{
    [ToolboxItem(false)]
    public class StiMathFormulaSelectionControl : Control
    {
        #region Fields
        private StiMathFormulaGroupType groupType;

        /// <summary>
        /// Layout cache keyed by image resource name; it stays null until the first BuldMetaInfo
        /// call and is then reused for the life of the control.
        /// </summary>
        Dictionary<string, StiMathFormulaMetaInfo> metaInfoHashtable;
        /// <summary>
        /// Button rectangles keyed by formula text, filled in the same pass as metaInfoHashtable
        /// and used only for hit-testing in SetFocus.
        /// </summary>
        private Dictionary<string, Rectangle> positionHashtable = new Dictionary<string, Rectangle>();

        /// <summary>
        /// Content height from the last layout pass; SetBoundsCore never lets the control be
        /// shorter than this.
        /// </summary>
        private int mainHeight = 0;
        /// <summary>
        /// True between mouse down and mouse up or leave; painting uses it to choose the highlight
        /// color.
        /// </summary>
        private bool isDown = false;

        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CurrentFormula { get; set; }
        #endregion

        #region Events FormulaClick
        public event EventHandler FormulaClick;

        protected void InvokeFormulaClick()
        {
            FormulaClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Methods.Override
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SetFocus(e.Location.X, e.Location.Y);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clears hover and pressed state so no button stays highlighted once the pointer has
            // left.
            CurrentFormula = null;
            isDown = false;
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Raised for any click, including one outside every button, where CurrentFormula is
            // null.
            InvokeFormulaClick();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            isDown = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            isDown = false;
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && metaInfoHashtable != null)
            {
                foreach (StiMathFormulaMetaInfo metaInfo in metaInfoHashtable.Values)
                {
                    metaInfo.Image.Dispose();
                }
            }
        }


        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Lays out for the width minus a vertical scrollbar, so buttons stay clear of a
            // scrollbar in an auto-scrolling parent. After the first call the cached layout is
            // returned and the width is ignored.
            BuldMetaInfo(width - SystemInformation.VerticalScrollBarWidth);
            // Height only grows: it is at least the content height, so a scrolling parent can
            // reach every row.
            mainHeight = Math.Max(mainHeight, height);
            base.SetBoundsCore(x, y, width, mainHeight, specified);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var graph = e.Graphics;
            graph.Clear(StiUX.Background);

            PaintIcons(graph);
        }
        #endregion

        #region Methods
        /// <summary>
        /// With no group given, the Arrows group is used.
        /// </summary>
        public StiMathFormulaSelectionControl() : this(StiMathFormulaGroupType.Arrows)
        {
        }

        internal StiMathFormulaSelectionControl(StiMathFormulaGroupType groupType)
        {
            this.ResizeRedraw = true;
            this.DoubleBuffered = true;
            this.groupType = groupType;
        }

        /// <summary>
        /// Hit-tests the pointer against each button. A repaint is requested only when the hovered
        /// formula changes; outside all buttons CurrentFormula is cleared.
        /// </summary>
        private void SetFocus(int x, int y)
        {
            foreach (string key in this.positionHashtable.Keys)
            {
                if (this.positionHashtable[key].Contains(x, y))
                {
                    string newFilter = key.ToString();
                    if (CurrentFormula == null || !CurrentFormula.Equals(newFilter))
                    {
                        CurrentFormula = newFilter;
                        Invalidate();
                    }
                    return;
                }
            }
            CurrentFormula = null;
            Invalidate();
        }

        /// <summary>
        /// Picks the helper's formula list for the group; unlisted group values fall back to the
        /// arrow list.
        /// </summary>
        private string[] GetArrayFormula()
        {
            switch (this.groupType)
            {
                case StiMathFormulaGroupType.Basic:
                    return StiMathFormulaHelper.BasicArray;

                case StiMathFormulaGroupType.Arrows:
                    return StiMathFormulaHelper.ArrowArray;

                case StiMathFormulaGroupType.Alphabets:
                    return StiMathFormulaHelper.AlphabetsArray;

                case StiMathFormulaGroupType.Functions:
                    return StiMathFormulaHelper.FunctionArray;

                case StiMathFormulaGroupType.Formula:
                    return StiMathFormulaHelper.FormulaArray;

                case StiMathFormulaGroupType.Operators:
                    return StiMathFormulaHelper.OperatorsArray;

                case StiMathFormulaGroupType.Maths:
                    return StiMathFormulaHelper.MathArray;

                default:
                    return StiMathFormulaHelper.ArrowArray;
            }
        }

        private void PaintIcons(Graphics g)
        {
            // Normally returns the layout cached when bounds were first set, so this.Width does
            // not reflow the buttons.
            var metaInfoHash = this.BuldMetaInfo(this.Width);
            foreach (StiMathFormulaMetaInfo metaInfo in metaInfoHash.Values)
            {
                var image = metaInfo.Image;
                if (image != null)
                {
                    var rec = metaInfo.RectButton;
                    // Centers the image in its button, which can be larger than the image because
                    // of the minimum size applied in BuldMetaInfo.
                    int offsetX = (rec.Width - image.Width) / 2;
                    int offsetY = (rec.Height - image.Height) / 2;
                    using (var brush = new SolidBrush(StiUX.TrackIndicator))
                    {
                        g.FillRectangle(brush, rec);
                    }
                    g.DrawImage(image, rec.X + offsetX, rec.Y + offsetY, image.Width, image.Height);
                    using (var pen = new Pen(Color.LightGray, 1))
                    {
                        g.DrawRectangle(pen, rec);
                    }
                    // Matches by formula text, the same key SetFocus stores, to decide which
                    // button gets the extra outline.
                    if (CurrentFormula != null && CurrentFormula.Equals(metaInfo.Formula))
                    {
                        Color color = this.isDown ? Color.Black : Color.DarkGray;
                        using (var pen = new Pen(color, 1))
                        {
                            g.DrawRectangle(pen, rec);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Runs one pass over the group's formulas. Each is mapped to a resource name, and any
        /// formula without an image is skipped. Every other formula gets a button the size of its
        /// image plus 2 pixels, at least 32 by 29 scaled units. Buttons are placed left to right
        /// with a gap of StiScaleUI.I2 and wrap when they would pass mainWidth.
        /// </summary>
        private Dictionary<string, StiMathFormulaMetaInfo> BuldMetaInfo(int mainWidth)
        {
            if (this.metaInfoHashtable != null) return this.metaInfoHashtable;

            this.metaInfoHashtable = new Dictionary<string, StiMathFormulaMetaInfo>();
            int x = 0;
            int y = (int)(StiScaleUI.I2);//offset yOffset =2 
            string path = this.GetFolderImages();
            int currHeight = 0;
            foreach (string formula in this.GetArrayFormula())
            {
                var filter = GetNameFile(formula);

                var fle = path + filter;
                var image = StiReportDesignImages.GetImage(fle ?? "");
                if (image != null)
                {
                    int width = image.Width + 2;
                    int height = image.Height + 2;
                    // Example at Step 1: a 20x20 image gives 22x22 and is widened to 32, then
                    // raised to 29 tall below.
                    if (width < 32d * StiScaleUI.Step)
                    {
                        //fix for small images
                        width = 32 * (int)StiScaleUI.Step;
                    }
                    if (height < 29d * StiScaleUI.Step)
                    {
                        //fix for small images
                        height = 29 * (int)StiScaleUI.Step;
                    }
                    currHeight = Math.Max(currHeight, height);
                    // Example with width 100, 32-wide buttons and an I2 of 2: buttons sit at x 0,
                    // 34 and 68 (68+32 is not over 100), and the next at 102 wraps. y then moves
                    // down by the tallest height seen so far plus the gap.
                    if (x + width > mainWidth)
                    {
                        x = 0;
                        y += currHeight + (int)StiScaleUI.I2;
                        currHeight = height + (int)StiScaleUI.I2;//topOffset=2 
                    }
                    var rec = new Rectangle(x, y, width, height);
                    var metaInfo = new StiMathFormulaMetaInfo { Image = image, RectButton = rec, Formula = formula };
                    // Duplicate resource names or formula texts would make Add throw, so each
                    // formula in a group must map to a distinct image.
                    this.metaInfoHashtable.Add(fle, metaInfo);
                    this.positionHashtable.Add(formula, rec);
                    x += rec.Width + (int)StiScaleUI.I2;//xOfffset=2
                }

            }

            // Bottom of the last row, which SetBoundsCore uses as the minimum control height.
            this.mainHeight = y + currHeight;
            return this.metaInfoHashtable;
        }

        /// <summary>
        /// Prefix for the group's image resource names; a group not listed gets an empty prefix.
        /// </summary>
        private string GetFolderImages()
        {
            string path = "";
            switch (this.groupType)
            {
                case StiMathFormulaGroupType.Basic:
                    path = "Math.Basic.";
                    break;
                case StiMathFormulaGroupType.Alphabets:
                    path = "Math.Alphabets.";
                    break;
                case StiMathFormulaGroupType.Arrows:
                    path = "Math.Arrows.";
                    break;
                case StiMathFormulaGroupType.Functions:
                    path = "Math.Functions.";
                    break;
                case StiMathFormulaGroupType.Formula:
                    path = "Math.Formula.";
                    break;
                case StiMathFormulaGroupType.Maths:
                    path = "Math.Maths.";
                    break;
                case StiMathFormulaGroupType.Operators:
                    path = "Math.Operators.";
                    break;
            }
            return path;
        }

        /// <summary>
        /// Turns formula text into an image resource name. Backslashes and bars are dropped, spaces
        /// become dashes, and for Basic some symbols become words, e.g. "(" becomes "lgroup". An
        /// underscore is put before every inner uppercase letter, plus a leading one if the first
        /// letter is uppercase, and the result is lowercased. Examples: "\leftArrow" gives
        /// "left_arrow", and "\Alpha" gives "_alpha".
        /// </summary>
        private string GetNameFile(string formula)
        {
            formula = formula.Replace(@"\", "").Replace("|", "").Replace(" ", "-");
            if (groupType == StiMathFormulaGroupType.Basic)
            {
                formula = formula.Replace(":", "space").Replace("=", "eq").Replace("(", "lgroup").Replace(")", "rgroup");
                if (formula.Equals("sti{}"))
                {
                    return "sti";
                }
            }

            string[] values = Regex.Split(formula, @"(?<!^)(?=[A-Z])");
            formula = String.Join("_", values);
            if (formula.Length > 0)
            {
                if (Char.IsUpper(formula[0]))
                {
                    formula = "_" + formula;
                }
            }
            return formula.ToLower();
        }

        #endregion

    }
}
