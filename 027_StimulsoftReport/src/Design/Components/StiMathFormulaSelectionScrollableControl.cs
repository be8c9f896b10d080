/*
 * Hosts the formula selection grid inside an auto-scrolling panel and forwards its clicks as this
 * control's FormulaClick. The panel and grid are created on the first paint rather than in the
 * constructor, so the docked panel already has this control's size when the grid takes its width.
 * CurrentFormula reads through to the grid, so it can be read only after that first paint.
 */
using System;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Components
{
    [System.ComponentModel.ToolboxItem(false)]
    public class StiMathFormulaSelectionScrollableControl : Control
    {
        #region Fields
        private StiMathFormulaGroupType groupType;
        private Panel scrolablePanel;
        private StiMathFormulaSelectionControl formulaSelectionControl;
        /// <summary>
        /// Makes sure Build runs once; later paints do nothing extra.
        /// </summary>
        private bool firstPaint = true;
        #endregion

        #region Events FormulaClick
        public event EventHandler FormulaClick;

        protected void InvokeFormulaClick()
        {
            FormulaClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Properties
        public string CurrentFormula
        {
            get
            {
                return formulaSelectionControl.CurrentFormula;
            }

        }

        #endregion

        #region Methods

        internal StiMathFormulaSelectionScrollableControl(StiMathFormulaGroupType groupType)
        {
            this.ResizeRedraw = true;
            this.DoubleBuffered = true;
            this.groupType = groupType;
        }

        /// <summary>
        /// Relays the inner grid's click, so subscribers of this control see the event with this
        /// control as sender.
        /// </summary>
        private void FormulaSelectionControl_FomulaClick(object sender, EventArgs e)
        {
            InvokeFormulaClick();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (firstPaint == true) {
                firstPaint = false;
                this.Build();
            }
        }

        private void Build()
        {
            this.scrolablePanel = new Panel();
            this.scrolablePanel.AutoScroll = true;
            this.scrolablePanel.Dock = DockStyle.Fill;
            this.scrolablePanel.BackColor = StiUX.Background;
            this.Controls.Add(this.scrolablePanel);

            this.formulaSelectionControl = new StiMathFormulaSelectionControl(this.groupType);
            // Setting Width reaches the grid's SetBoundsCore, which builds the button layout at
            // this width; the Height set next is raised to the content height, so the panel
            // scrolls when the rows are taller than the panel.
            this.formulaSelectionControl.Width = this.scrolablePanel.Width;
            this.formulaSelectionControl.Height = this.scrolablePanel.Height;
            this.formulaSelectionControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.formulaSelectionControl.FormulaClick += this.FormulaSelectionControl_FomulaClick;
            this.scrolablePanel.Controls.Add(this.formulaSelectionControl);

        }

        #endregion


    }
}
