/*
 * Shows the NuGet packages of a data connector's family in a two-pane dialog: a list of package
 * buttons on the left and one detail control per package on the right. The constructor stores the
 * connector and hooks Load. The Load handler starts a one-shot timer. The timer's tick calls
 * LoadInfo, which queries each family connector's package names, fetches their NuGet info and
 * builds a detail control plus a matching button for each name. Clicking a button shows its own
 * detail control and hides all the others, and the first button added starts out pressed.
 */
using Stimulsoft.Base.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.Common;
using Stimulsoft.Report.Controls;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design.NuGet
{
    public class StiNuGetPackageDownloadedForm : Form
    {
        #region Event handlers
        private void OnWindowLoad(object sender, EventArgs e)
        {
            // Unsubscribing makes the handler run only once, even if Load is raised again.
            Load -= OnWindowLoad;
            // The 250 ms timer defers the package lookup so the form can appear with the
            // "retrieving" label before LoadInfo runs on the UI thread.
            timerInit.Start();
        }

        private void OnFormKeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so Escape closes the dialog even when a child control
            // has focus.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            Text = StiLocalization.Get("NuGet", "Title");
            // Strips ampersands from the localized caption so the button shows no mnemonic
            // underline.
            btOK.Text = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            labelRetrievingInformation.Text = StiLocalization.Get("NuGet", "RetrievingInformation");
        }

        private void LoadInfo()
        {
            this.connectors = connector.GetFamilyConnectors();
            // With no family connectors, the panels stay hidden and the retrieving label stays
            // visible.
            if (connectors == null) return;

            try
            {
                foreach (StiDataConnector connector in connectors)
                {
                    var packages = connector.NuGetPackages;

                    if (packages != null)
                    {
                        foreach (var package in packages)
                        {
                            if (!string.IsNullOrEmpty(package))
                            {
                                var info = StiDataConnector.GetPackageInfoFromNuGet(package);
                                // The detail panel becomes visible only once at least one
                                // non-empty package name is found.
                                panelPackages.Visible = true;
                                CreatePackageItem(package, info);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failed lookup is reported without aborting the dialog, and the code after the
                // try still runs.
                StiExceptionProvider.Show(e, false);
            }

            panelSeparator.Visible = true;
            // The label was added to Controls first, so it sits on top of the panels, and it is
            // hidden here whether or not loading succeeded.
            labelRetrievingInformation.Visible = false;
        }

        private void CreatePackageItem(string id, List<StiNuGetPackageInfo> packages)
        {
            // Every detail control fills the same panel, so only the one whose Visible is true can
            // be seen.
            var itemControl = new StiNuGetPackageControl(this, id, packages) { Visible = false, Dock = DockStyle.Fill };
            panelPackages.Controls.Add(itemControl);
            this.packageControls.Add(itemControl);

            var item = new itemTemplate
            {
                Title = itemControl.labelTitle.Text,
                Description = packages.FirstOrDefault(x => x.Description != null)?.Description,
                Icon = itemControl.defaultIcon,
                Control = itemControl
            };

            // Buttons stack 74 px apart from a 4 px top margin, matching the button height. For
            // example, with two buttons already present the next one gets Top = 4 + 2 * 74 = 152.
            int top = 4 + panelLeft.Controls.Count * 74;
            var b = new StiNuGetButton { BoldText = itemControl.labelTitle.Text, Text = packages.FirstOrDefault(x => x.Description != null)?.Description, Icon = itemControl.defaultIcon, PackageControl = itemControl, Left = 4, Top = top };
            panelLeft.Controls.Add(b);

            // Count is 1 only right after the first button is added, so the first package starts
            // selected and its detail control shown.
            if (panelLeft.Controls.Count == 1)
            {
                b.isPressed = true;
                itemControl.Visible = true;
            }
        }
        #endregion

        #region Handlers
        private void timerInit_Tick(object sender, EventArgs e)
        {
            // The timer is stopped before loading; otherwise it would tick every 250 ms and add
            // the package items again.
            this.timerInit.Stop();
            LoadInfo();
        }
        private void panelSeparator_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.FromArgb(255, 198, 198, 198)))
            {
                pen.DashStyle = DashStyle.Dot;
                // Draws a dotted vertical line at x = 2 over the full height of the 5 px separator
                // strip.
                e.Graphics.DrawLine(pen, 2, 0, 2, this.panelSeparator.Height);
            }
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.footerPanel = new Stimulsoft.Controls.StiGroupLine();
            this.btOK = new System.Windows.Forms.Button();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelSeparator = new System.Windows.Forms.Panel();
            this.panelPackages = new System.Windows.Forms.Panel();
            this.timerInit = new System.Windows.Forms.Timer(this.components);
            this.labelRetrievingInformation = new System.Windows.Forms.Label();
            this.footerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // footerPanel
            // 
            this.footerPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.footerPanel.Controls.Add(this.btOK);
            this.footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.footerPanel.LinePosition = default(Stimulsoft.Controls.StiLinePosition);
            this.footerPanel.LineStyle = default(Stimulsoft.Controls.StiLineStyle);
            this.footerPanel.Location = new System.Drawing.Point(0, 691);
            this.footerPanel.Name = "footerPanel";
            this.footerPanel.Size = new System.Drawing.Size(1008, 38);
            this.footerPanel.TabIndex = 3;
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btOK.Location = new System.Drawing.Point(921, 8);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 3;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            // 
            // panelLeft
            // 
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(350, 691);
            this.panelLeft.TabIndex = 4;
            // 
            // panelSeparator
            // 
            this.panelSeparator.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSeparator.Location = new System.Drawing.Point(350, 0);
            this.panelSeparator.Name = "panelSeparator";
            this.panelSeparator.Size = new System.Drawing.Size(5, 691);
            this.panelSeparator.TabIndex = 5;
            this.panelSeparator.Visible = false;
            this.panelSeparator.Paint += new System.Windows.Forms.PaintEventHandler(this.panelSeparator_Paint);
            // 
            // panelPackages
            // 
            this.panelPackages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPackages.Location = new System.Drawing.Point(355, 0);
            this.panelPackages.Name = "panelPackages";
            this.panelPackages.Size = new System.Drawing.Size(653, 691);
            this.panelPackages.TabIndex = 6;
            this.panelPackages.Visible = false;
            // 
            // timerInit
            // 
            this.timerInit.Interval = 250;
            this.timerInit.Tick += new System.EventHandler(this.timerInit_Tick);
            // 
            // labelRetrievingInformation
            // 
            this.labelRetrievingInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelRetrievingInformation.Location = new System.Drawing.Point(3, 311);
            this.labelRetrievingInformation.Name = "labelRetrievingInformation";
            this.labelRetrievingInformation.Size = new System.Drawing.Size(1002, 48);
            this.labelRetrievingInformation.TabIndex = 0;
            this.labelRetrievingInformation.Text = "Retrieving information...";
            this.labelRetrievingInformation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // StiNuGetPackageDownloadedForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1008, 729);
            this.Controls.Add(this.labelRetrievingInformation);
            this.Controls.Add(this.panelPackages);
            this.Controls.Add(this.panelSeparator);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.footerPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiNuGetPackageDownloadedForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Download Data Adapter";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);
            this.footerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public StiNuGetPackageDownloadedForm(StiDataConnector connector)
        {
            // Localize runs after InitializeComponent because it overwrites the texts the designer
            // code sets.
            InitializeComponent();
            this.connector = connector;
            this.Icon = Stimulsoft.Report.StiAppIcons.GetDesignerIcon();
            this.Load += OnWindowLoad;
            this.Localize();
        }
        #region Fields
        StiDataConnector connector;
        StiDataConnector[] connectors;
        List<StiNuGetPackageControl> packageControls = new List<StiNuGetPackageControl>();
        private System.ComponentModel.IContainer components;
        private Stimulsoft.Controls.StiGroupLine footerPanel;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Panel panelSeparator;
        private System.Windows.Forms.Panel panelPackages;
        private System.Windows.Forms.Timer timerInit;
        private System.Windows.Forms.Label labelRetrievingInformation;
        #endregion

        public bool IsDownloaded { get; set; }
        /// <summary>
        /// Fixed 342 x 74 size fits the 350 px left panel at Left = 4 and matches the 74 px
        /// stacking step in CreatePackageItem.
        /// </summary>
        private class StiNuGetButton : Control
        {
            bool isMouseOver;
            public bool isPressed;
            public Image Icon;
            public StiNuGetPackageControl PackageControl;
            private Font BoldFont;
            public string BoldText;

            public StiNuGetButton()
            {
                this.Width = 342;
                this.Height = 74;
                // The bold font is built once from the control's font as it is at construction
                // time.
                this.BoldFont = new Font(this.Font, FontStyle.Bold);
            }

            protected override void OnMouseEnter(EventArgs e)
            {
                base.OnMouseEnter(e);
                if (!this.isMouseOver)
                {
                    this.isMouseOver = true;
                    this.Invalidate();
                }
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);
                if (this.isMouseOver)
                {
                    this.isMouseOver = false;
                    this.Invalidate();
                }
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                // The parent is cast to Panel and every child is treated as a StiNuGetButton, so
                // panelLeft must hold only these buttons.
                var parent = (Panel)this.Parent;

                foreach (StiNuGetButton b in parent.Controls)
                {
                    if (b != this)
                    {
                        b.PackageControl.Visible = false;
                        if (b.isPressed)
                        {
                            b.isPressed = false;
                            b.Invalidate();
                        }
                    }
                    else
                    {
                        b.PackageControl.Visible = true;
                    }
                }
                // Marked pressed after the loop; the other buttons are repainted only if their
                // pressed state actually changed.
                this.isPressed = true;

                this.Invalidate();
            }

            protected override void OnPaint(PaintEventArgs pevent)
            {
                base.OnPaint(pevent);
                var g = pevent.Graphics;
                // Hover wins over pressed, so a hovered selected button shows the hover colour
                // until the mouse leaves.
                if (this.isMouseOver)
                {
                    using (var brush = new SolidBrush(Color.FromArgb(255, 212, 224, 241)))
                    {
                        g.FillRectangle(brush, 0, 0, 342, 74);
                    }
                }
                else if (this.isPressed)
                {
                    using (var brush = new SolidBrush(Color.FromArgb(255, 194, 213, 242)))
                    {
                        g.FillRectangle(brush, 0, 0, 342, 74);
                    }
                }
                else
                {
                    g.FillRectangle(Brushes.White, 0, 0, 342, 74);
                }

                if (Icon != null)
                {
                    g.DrawImage(this.Icon, 12, 10, 32, 32);
                }

                using (var brush = new SolidBrush(Color.FromArgb(255, 68, 68, 68)))
                using (var format = new StringFormat())
                {
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;


                    // The title line occupies y 10–28 to the right of the 32 px icon, and the
                    // description then takes the next 38 px below it.
                    var rect = new RectangleF(52, 10, 290, 18);
                    
                    if (this.BoldText != null)
                    g.DrawString(this.BoldText, BoldFont, brush, rect, format);

                    format.LineAlignment = StringAlignment.Near;
                    rect.Y += 18;
                    rect.Height = 38;

                    // The description is drawn only when it is non-empty.
                    if(Text.Length > 0)
                    g.DrawString(this.Text, this.Font, brush, rect, format);


                }
            }
        }

        public class itemTemplate
        {
            public string Title { get; set; }
            public string Description { get; set; }
            public System.Drawing.Bitmap Icon { get; set; }
            public StiNuGetPackageControl Control { get; set; }
        }
    }
}
