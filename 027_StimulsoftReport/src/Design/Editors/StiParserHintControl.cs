/*
 * Shows a live status strip under an expression editor. It shows a parser error or an evaluated
 * result, a row of clickable sample tips, and a link that starts an expression check or AI fix.
 * UpdateOutput restarts a timer and then runs a BackgroundWorker, which fills messageError and
 * messageResult. Its completion calls RefreshOutput, which measures each part, lays out the tip
 * labels, resizes the control and repaints. Output stays locked until Prepare's one-shot timer
 * clears lockedOutput, so earlier UpdateOutput calls do nothing. OnPaint only draws the layout
 * that RefreshOutput last computed.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Parser;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win;
using Stimulsoft.Data.Functions;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.Painters;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.Design.DraleBex;

namespace Stimulsoft.Report.Design.Editors
{
    [ToolboxItem(false)]
    public class StiParserHintControl : System.Windows.Forms.Control
    {
        #region Enums
        public enum ExpressionCheckerAIType
        {
            TextAndExpression,
            TypesExpression
        }
        #endregion

        #region Fields
        /// <summary>
        /// True only when there is no error text, no result text and no tip array. When it is true,
        /// OnPaint skips the separator line and DrawImage skips the icon.
        /// </summary>
        private bool IsEmpty =>
            string.IsNullOrWhiteSpace(this.messageError) &&
            string.IsNullOrWhiteSpace(this.messageResult) &&
            this.tips == null;

        /// <summary>
        /// This reduces to "IsExpression is set and the text has no opening brace". Plain text in
        /// expression mode is then taken as a literal rather than as code.
        /// </summary>
        private bool IsTextOnly => (!this.Editor.IsExpression || !((Control)this.Editor).Text.Contains("{")) && this.Editor.IsExpression;

        private System.Type returnType;
        private bool isMouseOverHyperlink;
        private bool? isAIChatEnabled;
        private Font boldFont;


        /// <summary>
        /// Starts true, so UpdateOutput returns at once until Prepare's timer sets it to false.
        /// </summary>
        private bool lockedOutput = true;
        private BackgroundWorker worker;
        /// <summary>
        /// Set just before RunWorkerAsync and cleared in RefreshOutput. A later timer tick
        /// therefore cannot start the worker while a run is still pending.
        /// </summary>
        private bool workerIsWorking;

        private string messageError;
        private string messageResult;
        private string[] tips;

        /// <summary>
        /// Row heights are either 0 or StiScale.I(24). UpdateHeights adds them to size the control,
        /// and InitHints uses the first two to place the tip row.
        /// </summary>
        private int heightError;
        private int heightResult;
        private int heightTip;

        private Rectangle rectError;
        private Rectangle rectCheck;

        /// <summary>
        /// Layout cursor for the next tip label during InitHints, moved right by AddTag after each
        /// label.
        /// </summary>
        private int posX;
        private int posY;

        /// <summary>
        /// Only one line break is allowed per layout. Once it is set, later labels are clipped with
        /// an ellipsis instead of wrapping again.
        /// </summary>
        private bool lineWrapped;
        private int leftStep = StiScale.I(24);
        private int lineHeight = StiScale.I(12);

        private Timer checkTimer;
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal ExpressionCheckerAIType AIType { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool AddCommaBetweenTips { get; set; } = true;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiCodeEditor Editor { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool AllowAutoCheck { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool AllowAutoResult { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool AllowTip { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool ShowTipSample { get; set; } = true;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool ShowTipReturnType { get; set; } = true;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool ShowForExampleInsteadSample { get; set; }

        internal bool ShowOutput => AllowAutoCheck || AllowAutoResult || AllowTip;

        private string CheckText => this.IsInterpretation ? Loc.Get("DraleBex", "FixWithAI") : Loc.Get("Buttons", "Check");

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiComponent Component { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal System.Type ReturnType
        {
            get
            {
                return this.returnType;
            }
            set
            {
                // The output is refreshed only when the type actually changes, because the
                // return-type tags in InitHints depend on it.
                if (this.returnType != value)
                {
                    this.returnType = value;
                    RefreshOutput();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiTypedExpressionAIType ExpressionType { get; set; }

        /// <summary>
        /// Yields null when no type is set. InitHints checks ReturnType before it uses this string.
        /// </summary>
        internal string ReturnTypeString => ReturnType != null ? Funcs.ToTitleCase(StiTypeWrapper.ToString(ReturnType)) : null;

        private bool IsMouseOverHyperlink
        {
            get
            {
                return this.isMouseOverHyperlink;
            }
            set
            {
                // The cursor and link repaint change only on a real transition, so plain mouse
                // movement does not cause constant invalidation.
                if (this.isMouseOverHyperlink != value)
                {
                    this.isMouseOverHyperlink = value;
                    Cursor = this.isMouseOverHyperlink ? Cursors.Hand : Cursors.Default;
                    Invalidate(this.rectCheck);
                }
            }
        }

        private bool IsAIChatEnabled
        {
            get
            {
                // Lazily cached: the first read asks StiAIHelper and stores the answer. Later
                // reads reuse the stored value for the life of the control.
                return this.isAIChatEnabled ?? (this.isAIChatEnabled = StiAIHelper.IsAIChatEnabled()).GetValueOrDefault();
            }
        }

        /// <summary>
        /// In interpretation mode the link is the AI-fix action, so it shows only when AI chat is
        /// on, an error exists and auto-check is allowed. Otherwise it is the plain check, shown
        /// when there is non-blank text, a report and auto-check is allowed.
        /// </summary>
        private bool IsCheckVisible => IsInterpretation
            ? this.IsAIChatEnabled && this.messageError != null && AllowAutoCheck
            : !string.IsNullOrWhiteSpace(((Control)this.Editor)?.Text) && this.Editor?.Report != null && AllowAutoCheck;

        private bool IsInterpretation => this.Editor?.Report != null && this.Editor.Report.CalculationMode == StiCalculationMode.Interpretation;

        private Font BoldFont
        {
            get
            {
                return this.boldFont ?? (this.boldFont = new Font(this.Font, FontStyle.Bold));
            }
        }
        #endregion

        public StiParserHintControl()
        {
            // Double buffering with user paint draws the control off-screen in one pass.
            // ResizeRedraw repaints the whole surface on every resize.
            SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, false);
            SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);

            this.TabStop = false; 
        }

        #region Overrides
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            // The whole surface is cleared here, which is why OnPaintBackground is left empty.
            g.Clear(StiUX.InputBackground);

            if (this.Editor == null)
                return;

            var rect = new Rectangle(StiScale.I8, 0, this.Width - StiScale.I16, this.Height);
            if (ShowOutput)
            {
                // The separator line runs across the top edge, inset by StiScale.I8 on both sides,
                // and appears only when there is something to show.
                if (!this.IsEmpty)
                {
                    using (var pen = new Pen(StiUX.Separator, StiScale.I1))
                        g.DrawLine(pen, rect.X, rect.Y, rect.Right, rect.Y);
                }

                rect = new Rectangle(0, StiScale.I8, this.Width - StiScale.I4, this.Height);
                DrawImage(g, rect);

                DrawCheck(g);

                // Error and result text start StiScale.I(24) to the right, past the icon drawn in
                // that left square.
                rect.X += StiScale.I(24);
                rect.Width -= StiScale.I(24);
                DrawMessageError(g, rect);

                // The result row sits directly under the error row. When there is no error,
                // heightError is 0 and the result takes the first row.
                rect.Y += this.heightError;
                DrawMessageResult(g, rect);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        { }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);

            // Width changes alter text measurement and link position, so every part is measured
            // again.
            RefreshOutput();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Uses the current screen cursor position converted to client coordinates. An empty
            // rectCheck (link never laid out) never counts as a hover.
            IsMouseOverHyperlink =
                !rectCheck.IsEmpty &&
                rectCheck.Contains(this.PointToClient(System.Windows.Forms.Cursor.Position));
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);

            IsMouseOverHyperlink = false;
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);

            // The hover state stands in for a hit test, so only clicks over the link rectangle
            // start the check.
            if (IsMouseOverHyperlink)
            {
                StiTypedExpressionAIWrapper.CheckExpression(
                    this.Editor.Report, 
                    this.Editor, 
                    this.ReturnType, 
                    this.ExpressionType, 
                    IsInterpretation);
                Invalidate(rectCheck);
            }
        }
        #endregion

        internal void ShowChatAI()
        {
            StiTypedExpressionAIWrapper.ShowChatAI(
                this.Editor.Report, 
                this.Editor,
                this.ReturnType,
                this.ExpressionType, 
                this.IsInterpretation);
        }

        /// <summary>
        /// This overload goes through the Dbs wrapper with a meter functions provider and passes
        /// false where the other overload passes IsInterpretation.
        /// </summary>
        internal void ShowChatAI(IStiMeterFunctionsProvider meterFunctionsProvider)
        {
            StiDbsTypedExpressionAIWrapper.ShowChatAI(
                this.Editor.Report, 
                this.Editor,
                this.ReturnType, 
                meterFunctionsProvider,
                false);
        }

        public void UpdateOutput()
        {
            if (lockedOutput)
                return;

            // When auto-check is off, or tips are shown without auto-result, nothing needs
            // evaluating. The current messages are laid out again at once and the background pass
            // is skipped.
            if (!AllowAutoCheck || (!AllowAutoResult && AllowTip))
            {
                RefreshOutput();
                return;
            }

            if (ShowOutput)
            {
                // The timer is created once and reused. Each later call goes straight to
                // restarting it.
                if (this.checkTimer == null)
                {
                    var timer = new Timer();
                    timer.Interval = 1000;
                    this.checkTimer = timer;
                }

                // Stop followed by Start restarts the 1000 ms countdown. A burst of edits
                // therefore leads to a single check one second after the last call.
                this.checkTimer.Stop();
                this.checkTimer.Start();
                this.checkTimer.Tick += (sender, e) =>
                {
                    var checkTimer = this.checkTimer;
                    checkTimer.Stop();
                    
                    // The worker and its handlers are created on the first tick only. CleanUp sets
                    // the field back to null, so the next tick builds a new worker.
                    if (this.worker == null)
                    {
                        this.worker = new BackgroundWorker();
                        this.worker.DoWork += (s, a) =>
                        {
                            // The error is computed in compiled mode, and in interpretation mode
                            // only when AllowAutoCheck is set.
                            this.messageError = (AllowAutoCheck && IsInterpretation) || !IsInterpretation 
                                ? CheckAndGetErrorMessage() 
                                : null;

                            // A result is evaluated only when no error was found, so an invalid
                            // expression is never run.
                            this.messageResult = this.messageError == null && AllowAutoResult 
                                ? ParseAndGetResultMessage() 
                                : null;

                            // In compiled mode the error only serves to suppress the result. It is
                            // cleared so that no error row or error icon is shown.
                            if (!IsInterpretation)
                                this.messageError = null;

                            // Only the first line of a multi-line result is kept, because the
                            // result row is drawn single-line. For example, "Total" followed by
                            // Environment.NewLine and "42" becomes "Total".
                            if (this.messageResult != null && this.messageResult.Contains(Environment.NewLine))
                            {
                                var arrLines = this.messageResult.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                                this.messageResult = arrLines.FirstOrDefault();
                            }
                        };
                        this.worker.RunWorkerCompleted += (s, a) =>
                        {
                            RefreshOutput();
                        };
                        this.worker.WorkerSupportsCancellation = true;
                    }

                    // Skips this tick while a previous run has not yet reached RefreshOutput.
                    // Calling RunWorkerAsync on a busy BackgroundWorker throws.
                    if (this.workerIsWorking)
                        return;
                    this.workerIsWorking = true;
                    this.worker.RunWorkerAsync();
                };
            }
        }

        protected override void OnClientSizeChanged(System.EventArgs e)
        {
            base.OnClientSizeChanged(e);

            // Tip labels are positioned against the client width, so they are rebuilt when it
            // changes.
            RefreshMessageTip();
        }

        #region Methods
        private void InitHints()
        {
            SuspendLayout();

            // Old labels are removed first, because each layout pass adds a fresh set of child
            // labels.
            Controls.Clear();
            if (this.tips == null)
                return;

            this.lineWrapped = false;
            this.posX = this.leftStep;
            // The tip row starts below whatever error and result rows are visible, offset by the
            // same top padding used by the check link.
            this.posY = StiScale.I8 + this.heightError + this.heightResult;

            if (ShowTipSample)
            {
                var strSample = ShowForExampleInsteadSample
                    ? $"{Loc.Get("Cloud", "ForExample")}:"
                    : $"{Loc.Get("FormFormatEditor", "Sample")}:";

                AddTag(strSample, this.BoldFont, allowBreakLine: true);
            }

            int index = 0;
            foreach (var tip in this.tips)
            {
                string str = tip;
                // Every tip except the last gets a trailing comma when AddCommaBetweenTips is set.
                // For example, tips "A", "B", "C" render as "A,", "B,", "C".
                if (index != this.tips.Length - 1 && AddCommaBetweenTips)
                    str += ",";

                // Tips are clickable. The first one may not wrap, so it stays on the same line as
                // the "Sample:" heading.
                AddTag(str, this.Font, true, allowBreakLine: index != 0);
                index += 1;
            }

            // The return type is listed only when it is set and is not string, after a small gap
            // of StiScale.I6.
            if (ShowTipReturnType && this.ReturnType != null && this.ReturnType != typeof(string))
            {
                this.posX += StiScale.I6;
                AddTag(Loc.Get("UserFunctionEditor", "ReturnType") + ":", this.BoldFont, allowBreakLine: true);
                AddTag(ReturnTypeString, this.Font, allowBreakLine: true);
            }

            ResumeLayout();
        }

        private void AddTag(string str, Font font, bool isHyperlink = false, bool allowBreakLine = true)
        {
            // The available width starts as the full control width. It is narrowed by the check
            // link only when the link shares the first row, that is, when there is no error or
            // result row.
            int maxWidth = this.Width;
            if (IsCheckVisible && this.messageError == null && this.messageResult == null)
                maxWidth -= this.rectCheck.Width;

            var size = TextRenderer.MeasureText(str, font, new Size(int.MaxValue, 0), GetFlags());

            // At most one wrap happens per layout. When it does, the labels already placed move up
            // by StiScale.I6, and the cursor returns to leftStep one lineHeight lower.
            if (this.posX + size.Width > maxWidth && !this.lineWrapped && allowBreakLine)
            {
                this.lineWrapped = true;
                this.Controls.Cast<Control>().ToList().ForEach(c => c.Top -= StiScale.I6);
                this.posX = this.leftStep;
                this.posY += this.lineHeight;
            }

            var width = size.Width + StiScaleUI.I8;
            // A label that still overflows is cut to the remaining width, and AutoEllipsis
            // shortens its text. For example, with maxWidth 300 and posX 250, an 80-wide tip gets
            // width 50.
            if (this.posX + width > maxWidth)
                width = maxWidth - this.posX;

            var label = new StiSampleLabel
            {
                AutoSize = false,
                AllowHyperlink = isHyperlink,
                AutoEllipsis = true,
                Text = str,
                Font = font,
                UseCompatibleTextRendering = true,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                Bounds = new Rectangle(
                        this.posX,
                        this.posY,
                        width,
                        this.heightTip)
            };

            if (isHyperlink)
            {
                label.MouseDown += (sender, e) =>
                {
                    // Clicking a tip replaces the whole editor text with that tip minus its
                    // trailing comma, unless the editor is read-only.
                    if (!this.Editor.Readonly)
                        ((Control)this.Editor).Text = RemoveCommaAtEnd((sender as Label).Text);
                };
            }

            this.Controls.Add(label);
            this.posX += width;
        }

        private string RemoveCommaAtEnd(string text)
        {
            // Trims first so that a comma followed by spaces is still found. Only one trailing
            // comma is removed.
            text = text.Trim();
            if (text.EndsWith(","))
                text = text.Substring(0, text.Length - 1);

            return text;
        }

        /// <summary>
        /// The order matters. RefreshCheck sizes the link that RefreshMessageError then narrows
        /// against and moves. The error height decides the result height. Both heights place the
        /// tips, and UpdateHeights runs last.
        /// </summary>
        private void RefreshOutput()
        {
            RefreshCheck();

            RefreshMessageError();

            RefreshMessageResult();

            RefreshMessageTip();

            UpdateHeights();

            // Clearing the flag here lets the next timer tick start the worker again, since this
            // method is the worker's completion handler.
            this.workerIsWorking = false;
            Invalidate();
        }

        internal void CleanUp()
        {
            // After cancelling and disposing, the field is set to null, so a later UpdateOutput
            // tick builds a new worker.
            if (this.worker != null)
            {
                this.worker.CancelAsync();
                this.worker.Dispose();
                this.worker = null;
            }
        }
        #endregion

        #region Draw
        private void DrawImage(Graphics g, Rectangle rect)
        {
            if (this.IsEmpty)
                return;

            // The error icon takes priority. When there is no error, the hint icon is shown for a
            // result or tips.
            var image = this.messageError != null 
                ? StiReportDesignImages.Actions.Error(StiImageSize.Small, true) 
                : StiReportDesignImages.Actions.Hint(StiImageSize.Small, true);

            int sizeImage = StiScale.I(24);

            // Centres the image in a StiScale.I(24) square. For example, a 16-wide image gets an
            // offset of (24 - 16) / 2 = 4 on each axis.
            var r = new Rectangle(
                rect.X + (sizeImage - image.Width) / 2,
                rect.Y + (sizeImage - image.Height) / 2,
                image.Width,
                image.Height);

            g.DrawImage(image, r);
        }

        private void DrawMessageError(Graphics g, Rectangle rect)
        {
            if (this.messageError == null)
                return;

            using (Font font = new Font(this.Font, System.Drawing.FontStyle.Bold))
                TextRenderer.DrawText(g, this.messageError, font, this.rectError, StiUX.ErrorBackground, GetFlags());
        }

        private void DrawMessageResult(Graphics g, Rectangle rect)
        {
            if (this.messageResult != null)
            {
                rect.Height = this.heightResult;
                // The result text gives up the link's width only when the link shares its row,
                // which is the case when no error row exists.
                if (IsCheckVisible && this.messageError == null)
                    rect.Width -= this.rectCheck.Width;
                TextRenderer.DrawText(g, this.messageResult, this.Font, rect, StiUX.InputForeground, GetFlags());
            }
        }

        private void DrawCheck(Graphics g)
        {
            if (!IsCheckVisible)
                return;

            using (Font font = new Font(this.Font, System.Drawing.FontStyle.Bold))
            {
                var color = IsMouseOverHyperlink ? StiUX.HyperlinkMouseOver : StiUX.Hyperlink;
                // Right-aligned text keeps the link flush with the right edge of rectCheck,
                // whatever its localized length.
                var flags = TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(g, CheckText, font, this.rectCheck, color, flags);
            }
        }
        #endregion

        #region Helper
        private static TextFormatFlags GetFlags()
        {
            // Single-line with word ellipsis: long messages are shortened to fit their row instead
            // of wrapping.
            return
                System.Windows.Forms.TextFormatFlags.Left |
                System.Windows.Forms.TextFormatFlags.VerticalCenter |
                System.Windows.Forms.TextFormatFlags.SingleLine |
                System.Windows.Forms.TextFormatFlags.WordEllipsis;
        }

        private void UpdateHeights()
        {
            // The control's height is the sum of the visible rows plus StiScale.I16 of padding.
            // With only an error row it becomes StiScale.I(24) + StiScale.I16.
            this.Height = this.heightError + this.heightResult + this.heightTip + StiScale.I16;
        }

        private void RefreshCheck()
        {
            // When the link is hidden, rectCheck keeps its previous bounds. The hover test in
            // OnMouseMove still uses them.
            if (!IsCheckVisible)
                return;

            using (Font font = new Font(this.Font, System.Drawing.FontStyle.Bold))
            {
                var sizeDescriptionTipText = TextRenderer.MeasureText(this.CheckText, font);
                // StiScale.I6 of extra width gives a gap between the link and whatever sits to its
                // left.
                sizeDescriptionTipText.Width += StiScale.I6;

                this.rectCheck = new Rectangle(
                        this.Width - sizeDescriptionTipText.Width,
                        StiScale.I8,
                        sizeDescriptionTipText.Width,
                        StiScale.I(24));
            }
        }

        private void RefreshMessageError()
        {
            if (this.messageError != null)
            {
                using (Font font = new Font(this.Font, System.Drawing.FontStyle.Bold))
                {
                    // The error is measured within the width left after the icon column and the
                    // link. Because GetFlags is single-line, the measured width is what drives the
                    // layout.
                    var sizeDescriptionErrorText = TextRenderer.MeasureText(this.messageError, font,
                        new Size(this.Width - StiScale.I(24) - this.rectCheck.Width, int.MaxValue), GetFlags());
                    this.heightError = StiScale.I(24);

                    this.rectError = new Rectangle(
                        StiScale.I(24),
                        StiScale.I8,
                        sizeDescriptionErrorText.Width,
                        this.heightError);

                    // The link is moved to sit right after the error text instead of at the right
                    // edge, so it reads as part of the error line.
                    this.rectCheck.X = this.rectError.Right;
                }

                this.Editor?.ToolTip?.SetToolTip(this, this.messageError);
            }
            else
            {
                this.heightError = 0;

                // Clears the tooltip with an empty string once the error goes away.
                this.Editor?.ToolTip?.SetToolTip(this, "");
            }
        }

        private void RefreshMessageResult()
        {
            // A result row appears only when there is no error and the result is not blank.
            this.heightResult = this.messageError == null && !string.IsNullOrWhiteSpace(this.messageResult) ? StiScale.I(24) : 0;
        }

        private void RefreshMessageTip()
        {
            // The tip row needs both a tip array and AllowTip. InitHints still runs either way, so
            // old labels are always cleared.
            this.heightTip = this.tips != null && this.AllowTip ? StiScale.I(24) : 0;

            InitHints();
        }

        private string ParseAndGetResultMessage()
        {
            // Same test as IsTextOnly. Literal text, or an editor without a report, is echoed back
            // unchanged as the "result".
            var isTextOnly = (!this.Editor.IsExpression || !((Control)this.Editor).Text.Contains("{")) && this.Editor.IsExpression;
            if (isTextOnly || this.Editor.Report == null)
               return ((Control)this.Editor).Text;

            string parsedValue;
            // Expressions that StiScriptHelper detects as scripts are invoked directly. All other
            // text goes through the dashboard report parser. A null script result becomes a null
            // string.
            if (StiScriptHelper.IsScriptInExpression(((Control)this.Editor).Text, this.Editor.Report))
            {
                var res = StiScriptHelper.InvokeScript(this.Editor.Report, ((Control)this.Editor).Text);
                parsedValue = res?.ToString();
            }
            else
            {
                parsedValue = Stimulsoft.Report.Dashboard.StiReportParser.Parse(
                    ((Control)this.Editor).Text,
                    this.Editor.Report,
                    false,
                    null,
                    false,
                    !this.Editor.IsExpression);
            }

            // Blank output becomes null, so no empty result row is shown.
            if (!string.IsNullOrWhiteSpace(parsedValue))
            {
                return parsedValue;
            }

            return null;
        }

        private string CheckAndGetErrorMessage()
        {
            // Literal text, or a report without a designer, yields no error.
            if (this.IsTextOnly || 
                this.Editor?.Report?.Designer == null)
                return null;

            var useAliases = this.Editor.Report.Designer != null && this.Editor.Report.Designer.UseAliases;
            // The component is attached to the editor's report before the check, so the parser
            // sees the same report the expression belongs to.
            if (this.Component != null)
                this.Component.Report = this.Editor.Report;

            string code = ((Control)this.Editor).Text.Trim();
            // Non-expression text is wrapped in braces before checking. For example, Sum(x)
            // becomes {Sum(x)}, while {Sum(x)} is left as it is.
            if (!this.Editor.IsExpression)
            {
                if (!code.StartsWith("{"))
                    code = '{' + code;
                if (!code.EndsWith("}"))
                    code = code + '}';
            }

            // Script expressions are reported as error-free rather than passed to the parser.
            if (StiScriptHelper.IsScriptInExpression(code, this.Editor?.Report, true))
                return null;

            var error = StiParser.CheckExpression(code, this.Component, useAliases, null);
            if (error == null)
                return null;

            // Looks up a localized text by the parser error code and fills its placeholders with
            // the error arguments. If no localized text exists, the parser's own message is used.
            var errorMessage = Stimulsoft.Report.Helper.StiLocalizationExt.Get("Parser", error.ParserErrorCode.ToString(), false);
            return errorMessage != null ? string.Format(errorMessage, error.ErrorArguments) : error.BaseMessage;
        }
        #endregion

        internal void Prepare()
        {
            // A one-shot 200 ms dispatcher timer unlocks output and runs the first UpdateOutput.
            // Calls made before it fires are ignored.
            var timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(200);
            timer.Tick += (s, e) =>
            {
                timer.Stop();

                this.lockedOutput = false;
                this.UpdateOutput();
            };
            timer.Start();
        }

        internal void SetMessageTip(params string[] tips)
        {
            // A null or empty array clears the tips. A non-empty array also turns AllowTip on, but
            // an empty one leaves AllowTip as it was. Nothing is redrawn here: the tips appear on
            // the next RefreshOutput or client-size change.
            this.tips = tips?.Length > 0 ? tips : null;
            if (tips?.Length > 0)
                this.AllowTip = true;
        }
    }
}
