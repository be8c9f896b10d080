/*
 * A Windows Forms zone row with a tree-view box for choosing a column on the left and a drop-down
 * list for the direction on the right, whose labels are localized when not in design mode.
 */
namespace Stimulsoft.Report.Dictionary.Design;

#region StiGroupZoneControl
[System.ComponentModel.ToolboxItem(false)]
public class StiGroupZoneControl : Stimulsoft.Report.Design.Controls.StiZoneControl
{
    #region Fields
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ImageList ilButton;
    private Stimulsoft.Controls.Win.StiHitTestVisibleLabel labelColumn;
    public Stimulsoft.Controls.StiComboBox cbOrder;
    private Stimulsoft.Controls.Win.StiHitTestVisibleLabel labelDirection;
    public Stimulsoft.Controls.StiTreeViewBox comboBoxColumn;
    #endregion

    public StiGroupZoneControl()
    {
        this.InitializeComponent();

        // Skipping localization in design mode leaves the labels with the fixed English text set
        // in InitializeComponent.
        if (this.DesignMode)
            return;

        this.Localize();
    }

    #region Methods
    private void Localize()
    {
        this.labelColumn.Text = Base.Localization.StiLocalization.Get("PropertyMain", "Column");
        this.labelDirection.Text = Base.Localization.StiLocalization.Get("PropertyMain", "Direction");
    }

    /// <summary>
    /// Wired only to labelColumn's MouseDown, so clicking that label moves focus to the zone
    /// control itself.
    /// </summary>
    private void LbCondition_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.Focus();
    }
    #endregion

    #region Methods.Override
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
            this.components.Dispose();

        base.Dispose(disposing);
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// The direction label and combo box are anchored top-right, so they stay at the right edge
    /// when the 500-pixel-wide zone is resized.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.labelColumn = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
        this.comboBoxColumn = new Stimulsoft.Controls.StiTreeViewBox();
        this.ilButton = new System.Windows.Forms.ImageList(this.components);
        this.cbOrder = new Stimulsoft.Controls.StiComboBox();
        this.labelDirection = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
        this.SuspendLayout();
        // 
        // labelColumn
        // 
        this.labelColumn.Location = new System.Drawing.Point(8, 8);
        this.labelColumn.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelColumn.Name = "labelColumn";
        this.labelColumn.Size = new System.Drawing.Size(136, 17);
        this.labelColumn.TabIndex = 14;
        this.labelColumn.Text = "Column";
        this.labelColumn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LbCondition_MouseDown);
        // 
        // comboBoxColumn
        // 
        this.comboBoxColumn.DropDownWidth = 400;
        this.comboBoxColumn.Location = new System.Drawing.Point(8, 25);
        this.comboBoxColumn.Margin = new System.Windows.Forms.Padding(2);
        this.comboBoxColumn.MaxDropDownHeight = 300;
        this.comboBoxColumn.Name = "comboBoxColumn";
        this.comboBoxColumn.Size = new System.Drawing.Size(304, 24);
        this.comboBoxColumn.TabIndex = 0;
        // 
        // ilButton
        // 
        this.ilButton.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.ilButton.ImageSize = new System.Drawing.Size(16, 16);
        this.ilButton.TransparentColor = System.Drawing.Color.Magenta;
        // 
        // cbOrder
        // 
        this.cbOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.cbOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbOrder.Location = new System.Drawing.Point(320, 25);
        this.cbOrder.Margin = new System.Windows.Forms.Padding(2);
        this.cbOrder.Name = "cbOrder";
        this.cbOrder.Size = new System.Drawing.Size(174, 24);
        this.cbOrder.TabIndex = 15;
        // 
        // labelDirection
        // 
        this.labelDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.labelDirection.Location = new System.Drawing.Point(320, 8);
        this.labelDirection.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.labelDirection.Name = "labelDirection";
        this.labelDirection.Size = new System.Drawing.Size(136, 17);
        this.labelDirection.TabIndex = 16;
        this.labelDirection.Text = "Direction";
        // 
        // StiGroupZoneControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.labelDirection);
        this.Controls.Add(this.cbOrder);
        this.Controls.Add(this.comboBoxColumn);
        this.Controls.Add(this.labelColumn);
        this.Margin = new System.Windows.Forms.Padding(1);
        this.Name = "StiGroupZoneControl";
        this.ShowClose = true;
        this.Size = new System.Drawing.Size(500, 58);
        this.ResumeLayout(false);
    }
    #endregion
}
#endregion
