/*
 * Keeps every item control in UIControls but puts into mainPanel only those whose text passes
 * FilterText and that fall in the window starting at the scroll position. That window ends once
 * the stacked heights pass the panel height. The scroll position counts pixels of stacked heights
 * of the matching items. MeasureSumHeight sets scrollBar.Maximum to the total height of those
 * items. Add, remove, clear and a filter change update the list and that total. All of these
 * except add also rebuild. Any scroll bar value change, including one from the mouse wheel, calls
 * Build.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar.ScrollBar;
using Stimulsoft.Report.Dictionary;

#endregion

namespace Stimulsoft.Report.Win.Parameters.List
{
    [ToolboxItem(false)]
    [SuppressMessage("Style", "IDE0079:Remove unnecessary suppression", Justification = "<Pending>")]
    [SuppressMessage("Style", "IDE0290:Use primary constructor", Justification = "<Pending>")]
    public class StiListPanelXControl : UserControl
    {
        /// <summary>
        /// Total height of items that match the current filter, written to scrollBar.Maximum by
        /// MeasureSumHeight.
        /// </summary>
        private int sumHeight = 0;
        /// <summary>
        /// Smallest item height passed to ControlsAdd so far, used as the scroll small step; null
        /// before the first add.
        /// </summary>
        private int? smallStep = null;
        /// <summary>
        /// Only Build takes this lock, so two Build calls never refill mainPanel at the same time.
        /// </summary>
        private object lockObject = new object();
        private string filterText = null;
        private IContainer components;
        private VScrollBarAdv scrollBar;
        private DoubleBufferedPanel mainPanel;

        public StiListPanelXControl(StiReport report)
        {
            this.InitializeComponent();
            this.Width = report.ParameterWidth > 0 ? (int)StiScaleUI.I(report.ParameterWidth) : StiUX.DefaultParameterWidth;
            this.Height = StiUX.DefaultParameterHeight;
            this.scrollBar.Width = SystemInformation.VerticalScrollBarWidth;
            this.Dock = DockStyle.Fill;
            this.scrollBar.ValueChanged += new EventHandler(this.ScrollBar_ValueChanged);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            // A positive Delta (wheel moved up) lowers the value; for example value 100 with Delta
            // 120 gives -20, which is clamped to Minimum.
            int value = this.scrollBar.Value - e.Delta;
            if (value > this.scrollBar.Maximum) value = scrollBar.Maximum;
            if (value < this.scrollBar.Minimum) value = scrollBar.Minimum;

            this.scrollBar.Value = value;
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            // One page step scrolls by the control's full height.
            this.scrollBar.LargeChange = this.Height;
        }

        private void ScrollBar_ValueChanged(object sender, EventArgs e)
        {
            this.Build();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Control> UIControls { get; set; } = [];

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
                // Scrolling back to the top makes the window start at the first matching item.
                // MeasureSumHeight runs after Build so Maximum reflects the new filter.
                this.scrollBar.Value = 0;
                this.Build();
                this.MeasureSumHeight();
            }
        }

        public void Build()
        {
            lock (this.lockObject)
            {
                this.mainPanel.SuspendLayout();
                this.mainPanel.Controls.Clear();
                // This local shadows the field and sums the heights of matching items that lie
                // above the scroll position.
                int sumHeight = 0;
                int height = 0;
                bool showFirstItem = false;

                foreach (Control control in this.UIControls)
                {
                    if (control.Tag is StiDialogInfoItem infoItem)
                    {
                        // An item matches on its Value, or on its KeyObject text when Value is
                        // empty, as a case-insensitive substring test. A null or empty filter
                        // matches everything. Controls whose Tag is not a StiDialogInfoItem are
                        // never shown.
                        string findValue = string.IsNullOrEmpty(infoItem.Value) ? infoItem.KeyObject?.ToString() ?? string.Empty : infoItem.Value;
                        if (findValue.ToLowerInvariant().Contains((this.FilterText ?? string.Empty).ToLowerInvariant()))
                        {
                            // Bottom edge of this item, measured in the same pixel space as the
                            // scroll value.
                            int stepNextItem = sumHeight + control.Height;

                            // The check comes before placing. With a panel height of 100 and
                            // 28-pixel items, rows go at 0, 28, 56 and 84; then height is 112 and
                            // the loop stops.
                            if (height > this.Height) break;

                            // The first row shown is the one whose range holds the scroll value.
                            // With 28-pixel items and value 30, the second item (28 to 56) is
                            // drawn first, at y 0. Every later matching item is placed until the
                            // panel fills. A value at or past the total matching height places
                            // nothing.
                            if (showFirstItem || (this.scrollBar.Value >= sumHeight && this.scrollBar.Value < stepNextItem))
                            {
                                // The panel is emptied at the start of Build and again before the
                                // first item is placed.
                                if (!showFirstItem)
                                    this.mainPanel.Controls.Clear();

                                showFirstItem = true;

                                // Rows stack downward from the panel's top in the order of
                                // UIControls.
                                control.Location = new Point(0, height);
                                this.mainPanel.Controls.Add(control);
                                height += control.Height;
                            }
                            else
                            {
                                // Only items before the first shown one reach here; once
                                // showFirstItem is set, every match is placed instead.
                                sumHeight += control.Height;
                            }
                        }
                    }
                }
                this.mainPanel.ResumeLayout();
            }
        }

        public void ControlsAdd(Control control)
        {
            // Keeps the smallest height, so one arrow step moves by the shortest item; adding
            // heights 28 then 24 leaves 24.
            if (!this.smallStep.HasValue || this.smallStep.Value > control.Height)
            {
                this.smallStep = control.Height;
                this.scrollBar.SmallChange = control.Height;
            }
            this.UIControls.Add(control);
            // Adding does not rebuild, so the new control appears only at the next Build.
            this.MeasureSumHeight();
        }

        public void ControlsRemove(Control control)
        {
            // mainPanel is rebuilt here, so the removed control no longer stays on screen.
            this.UIControls.Remove(control);
            this.MeasureSumHeight();
            this.Build();
        }

        /// <summary>
        /// Recounts the filtered total from scratch with the same match test as Build, so the
        /// scroll range and the shown rows agree.
        /// </summary>
        private void MeasureSumHeight()
        {
            this.sumHeight = 0;
            foreach (Control control in this.UIControls)
            {
                if (control.Tag is StiDialogInfoItem infoItem)
                {
                    string findValue = string.IsNullOrEmpty(infoItem.Value) ? infoItem.KeyObject?.ToString() ?? string.Empty : infoItem.Value;
                    if (findValue.ToLowerInvariant().Contains((this.FilterText ?? string.Empty).ToLowerInvariant()))
                        this.sumHeight += control.Height;
                }
            }
            this.scrollBar.Maximum = this.sumHeight;
        }

        /// <summary>
        /// Empties the list, sets the scroll maximum to zero and rebuilds, leaving mainPanel empty.
        /// </summary>
        public void ControlsClear()
        {
            this.UIControls.Clear();
            this.MeasureSumHeight();
            this.Build();
        }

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

        [ToolboxItem(false)]
        public class DoubleBufferedPanel : Panel
        {
            public DoubleBufferedPanel()
            {
                // Painting everything in WM_PAINT to a double buffer lessens flicker while Build
                // swaps the children on each scroll.
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.UpdateStyles();
            }
        }
    }
}
