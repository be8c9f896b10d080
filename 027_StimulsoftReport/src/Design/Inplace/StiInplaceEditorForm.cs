/*
 * Base window for in-place editors. It starts with Opacity 0, turns AllowTransparency off once
 * shown, loads saved size and position on load and saves them on close when AllowResize is true.
 * It subscribes to StiInplaceEvents.Changed on load and unsubscribes on close. When it closes on
 * its own, for example through Escape, it clears the shared ApplyStyle and unregisters itself
 * through StiInplaceDesigner.Close(false, this), unless it was closed through DeactivateForm or
 * LockInplaceEditorClosing is set. Subclasses supply content by overriding Localize, DoScaling,
 * RefreshUiPanel, SelectItem, OnGlobalElementChanged and IsAnyPresent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Design.Inplace
{
    public class StiInplaceEditorForm : StiForm
    {
        protected static object FormClosingObject = new object();

        private IContainer components;

        #region Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowProcessEscapeKey { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool AllowResize { get; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected bool IsFormClosed { get; set; }

        /// <summary>
        /// Set by DeactivateForm so that OnFormClosed skips StiInplaceDesigner.Close, which is
        /// already removing this form.
        /// </summary>
        private bool skipEditorDeactivation;

        /// <summary>
        /// Client width captured the first time CalculateWindowHeight runs with content present;
        /// reset to 0 when there is no content, so it is captured again later.
        /// </summary>
        private int defaultContentWidth;

        /// <summary>
        /// Vertical padding plus I4, added to the summed heights of the visible child controls.
        /// </summary>
        protected int PaddingCorrection => Padding.Top + Padding.Bottom + StiScaleUI.I4;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LockInplaceEditorClosing { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LockRefresh { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LockConditionRefresh { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsAnyPresent { get { return false; } }
        #endregion

        #region Methods
        public StiInplaceEditorForm()
        {
            StiFormExt.InitializeNetCoreFont(this);

            InitializeComponent();

            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            AutoScroll = true;
            Opacity = 0;
        }

        public virtual void Localize()
        {

        }

        public virtual void DoScaling()
        {

        }

        protected virtual void AttachEvents()
        {
            StiInplaceEvents.Changed += OnGlobalElementChanged;
        }

        public virtual void DeactivateForm()
        {
            skipEditorDeactivation = true;
            Close();
        }

        public virtual void RefreshUiPanel()
        {

        }

        public virtual void SelectItem(object item)
        {
        }

        protected virtual void FormLoad()
        {
            StiFormSettings.Load(this);
        }

        protected virtual void FormSave()
        {
            StiFormSettings.Save(this);
        }

        /// <summary>
        /// Lifts the window so that its bottom is inside the primary working area but never above
        /// 0; a 1200 px window with a 1040 px working-area bottom gets Top 0 rather than -160.
        /// </summary>
        public virtual void CalculateWindowPosition()
        {
            if (Bottom > Screen.PrimaryScreen.WorkingArea.Bottom)
            {
                var top = Screen.PrimaryScreen.WorkingArea.Bottom - this.Height;
                if (top > 0)
                    Top = top;
                else 
                    Top = 0;
            }
        }

        /// <summary>
        /// Sizes the client area to the sum of the visible children plus PaddingCorrection. If that
        /// exceeds the working-area height minus the title height, it caps the height, sets a
        /// scroll margin and widens the window by the scrollbar width. With 1040 px of working
        /// height, a 30 px title and 1200 px of content, the height becomes 1010.
        /// </summary>
        protected virtual void CalculateWindowHeight()
        {
            if (IsAnyPresent)
            {

                if (defaultContentWidth == 0)
                    defaultContentWidth = ClientRectangle.Width;

                int clientWidth = 0;
                var titleHeigth = GetTitleHeight();
                int clientHeight = this.PaddingCorrection + Controls.Cast<Control>().Where(c => c.Visible).Select(c => c.Height).Sum();

                if (clientHeight > Screen.PrimaryScreen.WorkingArea.Height - titleHeigth)
                {
                    var scrollMargin = Math.Max(this.Padding.Top, this.Padding.Bottom);
                    this.AutoScrollMargin = new Size(0, scrollMargin);
                    clientHeight = Screen.PrimaryScreen.WorkingArea.Height - titleHeigth;
                    clientWidth = this.defaultContentWidth + SystemInformation.VerticalScrollBarWidth;
                }
                else
                {
                    clientWidth = this.defaultContentWidth;
                }

                var clientSize = new System.Drawing.Size(clientWidth, clientHeight);

                if (ClientSize != clientSize)
                    ClientSize = clientSize;
            }
            else defaultContentWidth = 0;
        }

        private int GetTitleHeight()
        {
            // Distance from the window's top edge to its client area on screen, i.e. the title bar
            // and border height.
            return RectangleToScreen(ClientRectangle).Top - Top;
        }
        #endregion

        #region Method.override
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            AttachEvents();
            RefreshUiPanel();

            if (AllowResize)
                this.FormLoad();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.AllowTransparency = false;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            if (AllowResize)
                this.FormSave();

            StiInplaceEvents.Changed -= OnGlobalElementChanged;

            // Only a close the form starts itself reaches here; closes through DeactivateForm or
            // while LockInplaceEditorClosing is set skip it.
            if (!skipEditorDeactivation && !LockInplaceEditorClosing)
            {
                StiInplaceDesigner.ApplyStyle = null;
                StiInplaceDesigner.Close(false, this);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                if (AllowProcessEscapeKey)
                {
                    this.DialogResult = DialogResult.Cancel;
                    Close();
                    // Returning true consumes the key so it does not reach child controls.
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Events
        protected virtual void OnGlobalElementChanged(object sender, EventArgs e)
        {

        }
        #endregion

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(800, 450);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiInplaceEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "StiInplaceEditorForm";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
