/*
 * Shows a fixed-size modal error dialog saying that a report with dashboards cannot be loaded. It
 * has a warning icon, an OK button and a link-styled label that opens a documentation page. The
 * constructor builds the controls first and then applies the runtime background, image and
 * localized texts. Hovering over the label turns it red, and moving away restores its blue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Dashboard;

public class StiDashboardNotSupportedForm :
    StiForm
{
    private System.ComponentModel.IContainer components;

    private StiButton? btOk;
    private StiLabel? lbMessage;
    private StiButtonPanel? glButtons;
    private Label? labelHyperlink;
    private PictureBox? pictureBox1;

    public StiDashboardNotSupportedForm()
    {
        this.InitializeNetCoreFont();
        DoubleBuffered = true;

        InitializeComponent();

        // When hosted in the designer, the runtime image and localized texts are skipped, so the
        // defaults from InitializeComponent stay.
        if (DesignMode)
            return;

        ShowIcon = false;
        labelHyperlink!.BackColor = StiUX.Background;

        DoTheming();
        Localize();
    }

    /// <summary>
    /// Shows the form as a dialog of the owner (none when null); the designer start shows it when the dashboards are not there.
    /// </summary>
    public static void Run(IWin32Window owner)
    {
        // The using block disposes the form as soon as the modal dialog returns.
        using (var form = new StiDashboardNotSupportedForm())
            form.ShowDialog(owner);
    }

    private void Localize()
    {
        btOk!.Text = StiLocalization.Get("Buttons", "Ok");
        lbMessage!.Text = StiLocalization.Get("Dashboard", "CannotLoadDashboard");
        labelHyperlink!.Text = StiLocalization.Get("Buttons", "ShowMore");
        Text = StiLocalization.Get("Errors", "Error");
    }

    private void DoTheming()
    {
        pictureBox1!.Image = StiReportDesignImages.Actions.Warning(StiImageSize.Large2X, true);
    }

    private void ButtonOk_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void EmptyDataHyperlink_MouseEnter(object sender, EventArgs e)
    {
        var label = (Label)sender;
        label.ForeColor = Color.Red;
        label.Invalidate();
    }

    private void EmptyDataHyperlink_MouseLeave(object sender, EventArgs e)
    {
        var label = (Label)sender;
        // This is the same blue that InitializeComponent gives the label, so hovering only toggles
        // between red and that colour.
        label.ForeColor = Color.FromArgb(255, 43, 86, 154);
        label.Invalidate();
    }

    private void LabelHyperlink_Click(object sender, EventArgs e)
    {
        try
        {
            // Any exception from starting the process is swallowed, so a failure leaves the dialog
            // open with no message.
            StiProcess.Start("https://docs.example/en/documentation/online/programming-manual/reports_net.htm");
        }
        catch
        {
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// btOk returns DialogResult.Cancel and is both AcceptButton and CancelButton, so Enter, Escape
    /// and a click all close the dialog the same way.
    /// </summary>
    private void InitializeComponent()
    {
        this.lbMessage = new StiLabel();
        this.btOk = new Stimulsoft.Controls.StiButton();
        this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
        this.labelHyperlink = new System.Windows.Forms.Label();
        this.pictureBox1 = new System.Windows.Forms.PictureBox();
        this.glButtons.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
        SuspendLayout();
        // 
        // lbMessage
        // 
        this.lbMessage.Location = new System.Drawing.Point(75, 26);
        this.lbMessage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.lbMessage.Name = "lbMessage";
        this.lbMessage.Size = new System.Drawing.Size(423, 22);
        this.lbMessage.TabIndex = 2;
        this.lbMessage.Text = "You cannot load a report with dashboards.";
        this.lbMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // btOk
        // 
        this.btOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
        this.btOk.FixedHeight = true;
        this.btOk.Location = new System.Drawing.Point(410, 12);
        this.btOk.Margin = new System.Windows.Forms.Padding(2);
        this.btOk.Name = "btOk";
        this.btOk.Size = new System.Drawing.Size(88, 26);
        this.btOk.TabIndex = 0;
        this.btOk.Text = "Ok";
        this.btOk.UseVisualStyleBackColor = true;
        this.btOk.Click += new EventHandler(this.ButtonOk_Click);
        // 
        // glButtons
        // 
        this.glButtons.Controls.Add(this.labelHyperlink);
        this.glButtons.Controls.Add(this.btOk);
        this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.glButtons.Location = new System.Drawing.Point(0, 80);
        this.glButtons.Margin = new System.Windows.Forms.Padding(2);
        this.glButtons.Name = "glButtons";
        this.glButtons.Size = new System.Drawing.Size(510, 50);
        this.glButtons.TabIndex = 1;
        // 
        // labelHyperlink
        // 
        this.labelHyperlink.Dock = System.Windows.Forms.DockStyle.Left;
        this.labelHyperlink.Font = new System.Drawing.Font("Arial", 7.875F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.labelHyperlink.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(86)))), ((int)(((byte)(154)))));
        this.labelHyperlink.Location = new System.Drawing.Point(12, 12);
        this.labelHyperlink.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.labelHyperlink.Name = "labelHyperlink";
        this.labelHyperlink.Size = new System.Drawing.Size(224, 26);
        this.labelHyperlink.TabIndex = 4;
        this.labelHyperlink.Text = "Show More";
        this.labelHyperlink.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.labelHyperlink.Click += new EventHandler(this.LabelHyperlink_Click);
        this.labelHyperlink.MouseEnter += new EventHandler(this.EmptyDataHyperlink_MouseEnter);
        this.labelHyperlink.MouseLeave += new EventHandler(this.EmptyDataHyperlink_MouseLeave);
        // 
        // pictureBox1
        // 
        this.pictureBox1.Location = new System.Drawing.Point(26, 26);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new System.Drawing.Size(32, 32);
        this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pictureBox1.TabIndex = 3;
        this.pictureBox1.TabStop = false;
        // 
        // StiDashboardNotSupportedForm
        // 
        this.AcceptButton = this.btOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this.btOk;
        this.ClientSize = new System.Drawing.Size(510, 130);
        this.Controls.Add(this.pictureBox1);
        this.Controls.Add(this.glButtons);
        this.Controls.Add(this.lbMessage);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Margin = new System.Windows.Forms.Padding(2);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "StiDashboardNotSupportedForm";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "StiDashboardNotSupportedForm";
        this.glButtons.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
        ResumeLayout(false);
        PerformLayout();

    }
}
