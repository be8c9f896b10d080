/*
 * Shows a long, filterable list of row controls in a fixed-height area by placing on the inner
 * panel only the rows that fit from the current scroll position. Its own vertical scroll bar
 * counts in pixels. Rows are kept in UIControls and changed through ControlsAdd, ControlsRemove
 * and ControlsClear, which keep the scroll maximum equal to the summed height of the rows that
 * pass the filter. A row passes when its Tag is a dialog info item whose Value, or key text when
 * Value is empty, contains FilterText without regard to case. Scrolling, the mouse wheel and
 * filter changes all end in Build, which refills the panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar.ScrollBar;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Win.Parameters.List
{
    [ToolboxItem(false)]
    public class StiListPanelXControl : System.Windows.Forms.UserControl
    {
        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Control> UIControls { get; set; } = new List<Control>();
        #endregion

        #region fields
        /// <summary>
        /// Starts empty, and every string contains the empty string, so each tagged row passes
        /// until a filter is set.
        /// </summary>
        private string filterText = string.Empty;

        /// <summary>
        /// Received a sum of heights of all elements.
        /// </summary>
        private int sumHeight = 0;

        /// <summary>
        /// Received the small scroll step.
        /// </summary>
        private int? smallStep = null;

        /// <summary>
        /// Build holds this lock for the whole clear-and-refill of the panel.
        /// </summary>
        private object lockObject = new object();

        private IContainer components;
        private VScrollBarAdv scrollBar;
        private DoubleBufferedPanel mainPanel;
        #endregion

        public StiListPanelXControl(StiReport report)
        {
            InitializeComponent();

            this.Width = report.ParameterWidth > 0 ? StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;
            // The bar takes the system scroll bar width, and each change of its value rebuilds the
            // visible rows.
            this.scrollBar.Width = SystemInformation.VerticalScrollBarWidth;
            this.Dock = DockStyle.Fill;
            this.scrollBar.ValueChanged += new EventHandler(ScrollBar_ValueChanged);
        }

        #region methods
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            // Delta is positive when the wheel rolls away from the user, so subtracting it scrolls
            // up. Because the bar counts pixels, a value of 300 with a Delta of 120 moves to 180
            // and is then clamped to the bar's range.
            var value = this.scrollBar.Value - e.Delta;
            if (value > this.scrollBar.Maximum)
            {
                value = this.scrollBar.Maximum;
            }

            if (value < this.scrollBar.Minimum)
            {
                value = this.scrollBar.Minimum;
            }

            // A changed Value reaches Build through ScrollBar_ValueChanged.
            this.scrollBar.Value = value;
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            // One page step moves by the full height of the control.
            this.scrollBar.LargeChange = this.Height;
        }

        private void ScrollBar_ValueChanged(object sender, EventArgs e)
        {
            this.Build();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FilterText
        {
            get
            {
                return this.filterText;
            }
            set
            {
                this.filterText = value;
                // The offset returns to the top because the old offset may lie past the end of the
                // shorter filtered list. Build runs before MeasureSumHeight, and 0 is valid under
                // any maximum.
                this.scrollBar.Value = 0;
                this.Build();
                this.MeasureSumHeight();
            }
        }

        /// <summary>
        /// Walks the rows in order and skips those failing the filter. currHeight adds up the
        /// matching rows above the offset, and the first row whose span contains scrollBar.Value is
        /// placed at y 0. Each later matching row is stacked beneath it. With 28-pixel rows and
        /// Value 60, the first two rows push currHeight to 56, and the third row (56 to 84) is
        /// placed at the top, so the view always starts on a row boundary.
        /// </summary>
        public void Build()
        {
            lock (this.lockObject)
            {
                this.mainPanel.SuspendLayout();
                var currHeight = 0;
                var startPos = 0;
                var exit = false;
                foreach (var ctrl in this.UIControls)
                {
                    if (ctrl.Tag is StiDialogInfoItem infoItem)
                    {
                        var itemText = string.IsNullOrEmpty(infoItem.Value) ? infoItem.KeyObject?.ToString() ?? string.Empty : infoItem.Value;
                        if (itemText.ToLowerInvariant().Contains(this.FilterText.ToLowerInvariant()))
                        {

                            var newHeight = currHeight + ctrl.Height;
                            // The test uses the stack position before this row, so the last row
                            // placed may be partly cut off at the bottom.
                            if (startPos > this.Height)
                            {
                                break;
                            }

                            if (exit || (this.scrollBar.Value >= currHeight && this.scrollBar.Value < newHeight))
                            {
                                if (!exit)
                                {
                                    // The panel is emptied once a first visible row is found;
                                    // when none is found it is emptied after the walk.
                                    this.mainPanel.Controls.Clear();
                                }
                                exit = true;
                                ctrl.Location = new Point(0, startPos);
                                this.mainPanel.Controls.Add(ctrl);
                                startPos += ctrl.Height;
                            }

                            else
                            {
                                // Rows above the offset only advance currHeight and are never
                                // added to the panel.
                                currHeight += ctrl.Height;
                            }
                        }
                    }
                }
                if (!exit)
                {
                    this.mainPanel.Controls.Clear();
                }
                this.mainPanel.ResumeLayout();
            }
        }

        /// <summary>
        /// SmallChange follows the smallest row height seen so far; rows of 28 and then 24 leave it
        /// at 24. Adding only remeasures, so the new row appears on the next Build.
        /// </summary>
        public void ControlsAdd(Control control)
        {
            if (this.smallStep == null || !this.smallStep.HasValue || this.smallStep.GetValueOrDefault() > control.Height)
            {
                this.smallStep = control.Height;
                this.scrollBar.SmallChange = control.Height;
            }
            this.UIControls.Add(control);
            this.MeasureSumHeight();
        }

        public void ControlsRemove(Control control)
        {
            // Remeasuring before rebuilding keeps the scroll range in step with the rows Build
            // will walk.
            this.UIControls.Remove(control);
            this.MeasureSumHeight();
            this.Build();
        }

        /// <summary>
        /// Uses the same filter test as Build so the scroll maximum covers exactly the rows Build
        /// can place; three matching 28-pixel rows give a maximum of 84.
        /// </summary>
        private void MeasureSumHeight()
        {
            this.sumHeight = 0;
            foreach (var ctrl in this.UIControls)
            {
                if (ctrl.Tag is StiDialogInfoItem infoItem)
                {
                    var itemText = string.IsNullOrEmpty(infoItem.Value) ? infoItem.KeyObject?.ToString() ?? string.Empty : infoItem.Value;
                    if (itemText.ToLowerInvariant().Contains(this.FilterText.ToLowerInvariant()))
                    {
                        this.sumHeight += ctrl.Height;
                    }
                }
            }
            this.scrollBar.Maximum = this.sumHeight;
        }

        public void ControlsClear()
        {
            // With no rows the sum is 0, so Build finds no visible row and empties the panel.
            this.UIControls.Clear();
            this.MeasureSumHeight();
            this.Build();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.scrollBar = new VScrollBarAdv();
            this.mainPanel = new DoubleBufferedPanel();
            this.SuspendLayout();
            // 
            // scrollBar
            // 
            this.scrollBar.Dock = DockStyle.Right;
            this.scrollBar.Location = new Point(214, 0);
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Size = new Size(17, 263);
            this.scrollBar.TabIndex = 0;
            // 
            // mainPanel
            // 
            this.mainPanel.Dock = DockStyle.Fill;
            this.mainPanel.Location = new Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new Size(214, 263);
            this.mainPanel.TabIndex = 1;
            // 
            // StiListPanelXControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.scrollBar);
            this.Name = "StiListPanelXControl";
            this.Size = new Size(231, 263);
            this.ResumeLayout(false);
        }

        #region classes.DoubleBuffer
        /// <summary>
        /// AllPaintingInWmPaint together with OptimizedDoubleBuffer make the panel paint through an
        /// off-screen buffer, which limits flicker while Build swaps its children.
        /// </summary>
        [ToolboxItem(false)]
        public class DoubleBufferedPanel : System.Windows.Forms.Panel
        {
            public DoubleBufferedPanel()
            {
                this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
                this.UpdateStyles();
            }
        }
        #endregion
    }
}
