/*
 * Shows a popup editor for the LaTeX expression of a math formula component, placed next to that
 * component on screen. The constructor keeps the formula, finds the designer control, and fills
 * seven tab pages with snippet pickers. All the pickers share one click handler, which inserts the
 * picked snippet into the code editor. OK copies the editor text back into the formula and redraws
 * the designer; Cancel only closes. Either way, closing refreshes the designer. The form is placed
 * on load and placed again on every size change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Report.Design.Components
{
    public class StiMathFormulaEditorForm : StiInplaceToolForm
    {
        #region Fields
        /// <summary>
        /// The component being edited. Build reads its expression, WritePropertiesToElement writes
        /// it, and UpdateFormPosition uses its display rectangle; when it is null, positioning is
        /// skipped.
        /// </summary>
        private StiMathFormula mathFormula;
        
        #endregion

        #region Properties
        /// <summary>
        /// Taken from the formula's report in the constructor with an as-cast, so it is null when
        /// the report has no designer control of this type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal virtual StiDesignerControl Designer { get; set; }
        #endregion

        #region Properties.override
        public override bool AllowResize => false;
        #endregion

        #region Events.override
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateFormPosition();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Runs after OK and after Cancel, so the designer repaints once the popup is gone.
            Designer.Refresh();
        }
        #endregion
        /// <summary>
        /// One handler serves every picker tab; an empty or null snippet is ignored.
        /// </summary>
        private void FormulaSelectionControl_FormulaClick(object sender, EventArgs e)
        {
            var formulaSel = sender as StiMathFormulaSelectionScrollableControl;
            if (!string.IsNullOrEmpty(formulaSel.CurrentFormula))
            {
                // The snippet goes in at the selection start and any selected text is kept, not
                // replaced.
                textBoxLaText.Text = textBoxLaText.Text.Insert(textBoxLaText.Editor.Selection.SelectionStart, formulaSel.CurrentFormula);

                // The caret moves to the end of the whole text, not to just after the snippet:
                // text "ab" with the caret at 1 and snippet "XY" gives "aXYb", caret 4.
                textBoxLaText.Editor.Selection.SelectionStart = textBoxLaText.Text.Length;
                textBoxLaText.Editor.Selection.SelectionLength = 0;
            }
        }

        #region Events

        private void This_OkClick(object sender, EventArgs e)
        {
            // The text is written before Close so that the refresh in OnFormClosed already shows
            // the new expression.
            WritePropertiesToElement();
            Close();
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A one-shot 200 ms timer stops and disposes itself on its first tick, so the caret reset
        /// and focus happen after loading has returned. This overrides the caret-at-end set by
        /// Build.
        /// </summary>
        private void This_Load(object sender, EventArgs e)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += new EventHandler((a, b) =>
            {
                timer.Stop();
                timer.Dispose();

                textBoxLaText.Editor.Selection.SelectionStart = 0;
                textBoxLaText.Editor.Selection.SelectionLength = 0;
                textBoxLaText.Editor.Focus();
            });
            timer.Start();
        }
        #endregion

        #region Methods.Override
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateFormPosition();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Replaces the fixed captions set in InitializeComponent with localized text.
        /// </summary>
        private void LocalizeInternal()
        {
            Text = Loc.Get("Components", "StiMathFormula");
            tabPageBasic.Text = Loc.Get("Report", "Basic");
            tabPageAlphabets.Text = Loc.Get("MathFormula", "Alphabets");
            tabPageArrows.Text = Loc.Get("MathFormula", "Arrows");
            tabPageFormula.Text = Loc.Get("MathFormula", "Formulas");
            tabPageFunctions.Text = Loc.Get("PropertyMain", "Functions");
            tabPageMaths.Text = Loc.Get("MathFormula", "Maths");
            tabPageOperators.Text = Loc.Get("MathFormula", "Operators");

            labelDescription.Text = Loc.Get("Messages", "LatexFormat");
        }

        /// <summary>
        /// The component rectangle is mapped to the screen in two steps, first relative to the
        /// designer and then through the current page view. The popup goes to the right of it with
        /// an I2 gap. If the rectangle's right edge plus the inplace button margin and size would
        /// pass the primary screen's right edge, the popup goes to the left instead.
        /// </summary>
        private void UpdateFormPosition()
        {
            if (Designer == null || mathFormula == null)
                return;

            Size size = Size;
            Rectangle r = StiConvert.RectangleToScreen(Designer, mathFormula.GetDisplayRectangle());
            r = Designer.PageView.GetCurrentPageView().View.RectangleToScreen(r);

            bool isRight = r.Right + StiInplaceEditor.ButtonMargin + StiInplaceEditor.ButtonSize > Screen.PrimaryScreen.Bounds.Right;

            var pt = isRight ?
                new Point(r.Left - size.Width - StiScaleUI.I2, r.Top) :
                new Point(r.Right + StiScaleUI.I2, r.Top);

            // Only the bottom is clamped: an overflowing popup is lifted so it ends I20 above the
            // primary screen's bottom. The top and the left are not checked.
            if (pt.Y + size.Height > Screen.PrimaryScreen.Bounds.Bottom)
                pt.Y = Screen.PrimaryScreen.Bounds.Bottom - StiScaleUI.I20 - size.Height;

            Location = pt;
        }

        /// <summary>
        /// Needs both the tab pages from InitializeComponent and a non-null mathFormula, so the
        /// constructor calls it after both.
        /// </summary>
        private void Build()
        {
            textBoxLaText.Text = mathFormula.LaTexExpression;

            //Add formulas
            var сontrol = new StiMathFormulaSelectionScrollableControl(StiMathFormulaGroupType.Basic);
            сontrol.Dock = DockStyle.Fill;
            сontrol.FormulaClick += FormulaSelectionControl_FormulaClick;
            tabPageBasic.Controls.Add(сontrol);

            сontrol = new StiMathFormulaSelectionScrollableControl(StiMathFormulaGroupType.Functions);
            сontrol.Dock = DockStyle.Fill;
            сontrol.FormulaClick += FormulaSelectionControl_FormulaClick;
            tabPageFunctions.Controls.Add(сontrol);

            сontrol = new StiMathFormulaSelectionScrollableControl(StiMathFormulaGroupType.Maths);
            сontrol.Dock = DockStyle.Fill;
            сontrol.FormulaClick += FormulaSelectionControl_FormulaClick;
            tabPageMaths.Controls.Add(сontrol);
            
            сontrol = new StiMathFormulaSelectionScrollableControl(StiMathFormulaGroupType.Arrows);
            сontrol.Dock = DockStyle.Fill;
            сontrol.FormulaClick += FormulaSelectionControl_FormulaClick;
            tabPageArrows.Controls.Add(сontrol);

            сontrol = new StiMathFormulaSelectionScrollableControl(StiMathFormulaGroupType.Alphabets);
            сontrol.Dock = DockStyle.Fill;
            сontrol.FormulaClick += FormulaSelectionControl_FormulaClick;
            tabPageAlphabets.Controls.Add(сontrol);

            сontrol = new StiMathFormulaSelectionScrollableControl(StiMathFormulaGroupType.Formula);
            сontrol.Dock = DockStyle.Fill;
            сontrol.FormulaClick += FormulaSelectionControl_FormulaClick;
            tabPageFormula.Controls.Add(сontrol);

            сontrol = new StiMathFormulaSelectionScrollableControl(StiMathFormulaGroupType.Operators);
            сontrol.Dock = DockStyle.Fill;
            сontrol.FormulaClick += FormulaSelectionControl_FormulaClick;
            tabPageOperators.Controls.Add(сontrol);

            // Puts the caret after the loaded expression; This_Load later moves it back to 0.
            textBoxLaText.Editor.Selection.SelectionStart = textBoxLaText.Text.Length;
            textBoxLaText.Editor.Selection.SelectionLength = 0;
        }

        /// <summary>
        /// Both calls are null-conditional, so with no designer nothing happens.
        /// </summary>
        public void RefreshElementView()
        {
            Designer?.Refresh();
            Designer?.Builder.Redraw();
        }

        /// <summary>
        /// Copies the editor text into the component unchanged, with no validation, then redraws.
        /// </summary>
        public void WritePropertiesToElement()
        {
            mathFormula.LaTexExpression = textBoxLaText.Text;
            RefreshElementView();
        }
        #endregion

        #region Methods.override
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{				
				components?.Dispose();
			}
			base.Dispose(disposing);
        }
        #endregion

        #region Win Form Designer generated code

        private IContainer components = null;
        private StiButtonPanel panelFooter;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiGroupLine stiGroupLine1;
        private StiTabControl tabControlArrow;
        private StiTabPage tabPageBasic;
        private StiTabPage tabPageArrows;
        private StiTabPage tabPageMaths;
        private StiTabPage tabPageFormula;
        private StiTabPage tabPageAlphabets;
        private StiTabPage tabPageOperators;
        private StiTabPage tabPageFunctions;
        private StiLabel labelDescription;
        private StiCodeEditor textBoxLaText;
        private StiToolButton separatorButtons;



        public StiMathFormulaEditorForm() : this(null)
        {
        }

        /// <summary>
        /// Order matters here: controls are created first, then the formula and designer are
        /// stored, then the form is sized, built and localized, and only then is the editor
        /// initialized against the formula's report.
        /// </summary>
        public StiMathFormulaEditorForm(StiMathFormula mathFormula)
        {
            DoubleBuffered = true;
            InitializeComponent();
            this.mathFormula = mathFormula;
            Designer = mathFormula?.Report?.Designer?.DesignerControl as StiDesignerControl;

            // MinimumSize is 1280x967 from InitializeComponent, so the form starts at that size;
            // setting Size also raises OnSizeChanged.
            if (!MinimumSize.IsEmpty)
                Size = MinimumSize;

            Build();
            LocalizeInternal();

            // The editor is bound to the formula's report in Nothing mode. The insert-symbol
            // command is shown and long expressions wrap.
            this.textBoxLaText.Init(this.mathFormula.Report, StiCodeEditorMode.Nothing);
            this.textBoxLaText.ShowInsertSymbol = true;
            this.textBoxLaText.Editor.WordWrap = true;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelFooter = new Stimulsoft.Controls.StiButtonPanel();
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupLine();
            this.labelDescription = new Stimulsoft.Controls.StiLabel();
            this.tabControlArrow = new Stimulsoft.Controls.StiTabControl();
            this.tabPageBasic = new Stimulsoft.Controls.StiTabPage();
            this.tabPageOperators = new Stimulsoft.Controls.StiTabPage();
            this.tabPageAlphabets = new Stimulsoft.Controls.StiTabPage();
            this.tabPageMaths = new Stimulsoft.Controls.StiTabPage();
            this.tabPageFunctions = new Stimulsoft.Controls.StiTabPage();
            this.tabPageArrows = new Stimulsoft.Controls.StiTabPage();
            this.tabPageFormula = new Stimulsoft.Controls.StiTabPage();
            this.textBoxLaText = new Stimulsoft.Report.Design.Editors.StiCodeEditor();
            this.panelFooter.SuspendLayout();
            this.stiGroupLine1.SuspendLayout();
            this.tabControlArrow.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.buttonOk);
            this.panelFooter.Controls.Add(this.separatorButtons);
            this.panelFooter.Controls.Add(this.buttonCancel);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(0, 790);
            this.panelFooter.Margin = new System.Windows.Forms.Padding(6);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(1254, 100);
            this.panelFooter.TabIndex = 2;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(916, 30);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(150, 52);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(1066, 30);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(1082, 30);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.labelDescription);
            this.stiGroupLine1.Controls.Add(this.tabControlArrow);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 400);
            this.stiGroupLine1.Margin = new System.Windows.Forms.Padding(6);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(1254, 390);
            this.stiGroupLine1.TabIndex = 1;
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(20, 343);
            this.labelDescription.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(590, 29);
            this.labelDescription.TabIndex = 1;
            this.labelDescription.Text = "The Latex format is used to display mathematical formulas.";
            // 
            // tabControlArrow
            // 
            this.tabControlArrow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlArrow.Controls.Add(this.tabPageBasic);
            this.tabControlArrow.Controls.Add(this.tabPageOperators);
            this.tabControlArrow.Controls.Add(this.tabPageAlphabets);
            this.tabControlArrow.Controls.Add(this.tabPageMaths);
            this.tabControlArrow.Controls.Add(this.tabPageFunctions);
            this.tabControlArrow.Controls.Add(this.tabPageArrows);
            this.tabControlArrow.Controls.Add(this.tabPageFormula);
            this.tabControlArrow.Location = new System.Drawing.Point(24, 21);
            this.tabControlArrow.Margin = new System.Windows.Forms.Padding(6);
            this.tabControlArrow.Name = "tabControlArrow";
            this.tabControlArrow.Size = new System.Drawing.Size(1218, 310);
            this.tabControlArrow.TabIndex = 0;
            // 
            // tabPageBasic
            // 
            this.tabPageBasic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageBasic.Location = new System.Drawing.Point(0, 68);
            this.tabPageBasic.Margin = new System.Windows.Forms.Padding(6);
            this.tabPageBasic.Name = "tabPageBasic";
            this.tabPageBasic.Size = new System.Drawing.Size(1218, 242);
            this.tabPageBasic.TabIndex = 0;
            this.tabPageBasic.Text = "Basic";
            // 
            // tabPageOperators
            // 
            this.tabPageOperators.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageOperators.Location = new System.Drawing.Point(0, 0);
            this.tabPageOperators.Margin = new System.Windows.Forms.Padding(6);
            this.tabPageOperators.Name = "tabPageOperators";
            this.tabPageOperators.Size = new System.Drawing.Size(1218, 282);
            this.tabPageOperators.TabIndex = 4;
            this.tabPageOperators.Text = "Operators";
            // 
            // tabPageAlphabets
            // 
            this.tabPageAlphabets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageAlphabets.Location = new System.Drawing.Point(0, 0);
            this.tabPageAlphabets.Margin = new System.Windows.Forms.Padding(6);
            this.tabPageAlphabets.Name = "tabPageAlphabets";
            this.tabPageAlphabets.Size = new System.Drawing.Size(1218, 282);
            this.tabPageAlphabets.TabIndex = 3;
            this.tabPageAlphabets.Text = "Alphabets";
            // 
            // tabPageMaths
            // 
            this.tabPageMaths.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageMaths.Location = new System.Drawing.Point(0, 0);
            this.tabPageMaths.Margin = new System.Windows.Forms.Padding(6);
            this.tabPageMaths.Name = "tabPageMaths";
            this.tabPageMaths.Size = new System.Drawing.Size(1218, 282);
            this.tabPageMaths.TabIndex = 2;
            this.tabPageMaths.Text = "Math";
            // 
            // tabPageFunctions
            // 
            this.tabPageFunctions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageFunctions.Location = new System.Drawing.Point(0, 0);
            this.tabPageFunctions.Margin = new System.Windows.Forms.Padding(4);
            this.tabPageFunctions.Name = "tabPageFunctions";
            this.tabPageFunctions.Size = new System.Drawing.Size(1218, 282);
            this.tabPageFunctions.TabIndex = 5;
            this.tabPageFunctions.Text = "Functions";
            // 
            // tabPageArrows
            // 
            this.tabPageArrows.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageArrows.Location = new System.Drawing.Point(0, 0);
            this.tabPageArrows.Margin = new System.Windows.Forms.Padding(6);
            this.tabPageArrows.Name = "tabPageArrows";
            this.tabPageArrows.Size = new System.Drawing.Size(1218, 282);
            this.tabPageArrows.TabIndex = 1;
            this.tabPageArrows.Text = "Arrow";
            // 
            // tabPageFormula
            // 
            this.tabPageFormula.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageFormula.Location = new System.Drawing.Point(0, 0);
            this.tabPageFormula.Margin = new System.Windows.Forms.Padding(6);
            this.tabPageFormula.Name = "tabPageFormula";
            this.tabPageFormula.Size = new System.Drawing.Size(1218, 282);
            this.tabPageFormula.TabIndex = 2;
            this.tabPageFormula.Text = "Formula";
            // 
            // textBoxLaText
            // 
            this.textBoxLaText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLaText.Location = new System.Drawing.Point(24, 24);
            this.textBoxLaText.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxLaText.Name = "textBoxLaText";
            this.textBoxLaText.Size = new System.Drawing.Size(1218, 376);
            this.textBoxLaText.TabIndex = 0;
            // 
            // StiMathFormulaEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 29F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1254, 890);
            this.Controls.Add(this.textBoxLaText);
            this.Controls.Add(this.stiGroupLine1);
            this.Controls.Add(this.panelFooter);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MinimumSize = new System.Drawing.Size(1280, 967);
            this.Name = "StiMathFormulaEditorForm";
            this.Text = "StiMathFormulaEditorFormForm";
            this.Load += new System.EventHandler(this.This_Load);
            this.panelFooter.ResumeLayout(false);
            this.stiGroupLine1.ResumeLayout(false);
            this.stiGroupLine1.PerformLayout();
            this.tabControlArrow.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

    }

    #region StiMathFormulaMetaInfo
    /// <summary>
    /// Holds one picker entry: its image, its button rectangle and its formula text. The formula
    /// can only be set inside this assembly.
    /// </summary>
    internal class StiMathFormulaMetaInfo
    {

        #region Properties
        public Image Image { get; set; }

        public Rectangle RectButton { get; set; }

        public string Formula { get; internal set; }
        #endregion

    }
    #endregion
}
