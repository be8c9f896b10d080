/*
 * Shows a dialog saying a dictionary resource is still in use, with Force Delete returning OK and
 * Cancel returning Cancel. The constructor stores the designer, the resource and the lists of
 * referencing file databases and components, then applies theme, icon and localized text, and
 * builds a hidden strip with one button per referencing item. The "where used" link toggles that
 * strip, and CheckState grows or shrinks the form by the strip's height. Build reads both lists,
 * so they must not be null.
 */
namespace Stimulsoft.Report.Design.Dictionary
{
    #region Using Directives

    // Forms namespaces
    using Stimulsoft.Controls;
    using Stimulsoft.Controls.Win.DotNetBar;
    // System.ComponentModel

    #endregion

    #region StiDeleteUsedResourceForm
    public partial class StiDeleteUsedResourceForm : StiForm
    {
        #region Fields

        private StiDesignerControl designer;
        private Stimulsoft.Report.Dictionary.StiResource resource;
        private System.Collections.Generic.List<Stimulsoft.Report.Dictionary.PriviVel> usedFileDatabases;
        private System.Collections.Generic.List<Stimulsoft.Report.Components.StiComponent> usedComponents;

        #endregion

        #region Methods

        public void Localize()
        {
            this.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "TextDelete");

            this.buttonForceDelete.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "ForceDelete");
            // Removes the '&' mnemonic marker from the localized caption.
            this.buttonCancel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            // The needed width is the measured caption plus I12 padding. If the caption measures
            // 200 against a 180-wide button, Left moves 20 to the left and Width becomes 200.
            int widthButton = System.Windows.Forms.TextRenderer.MeasureText(this.buttonForceDelete.Text, this.buttonForceDelete.Font).Width + Stimulsoft.Base.StiScaleUI.I12;
            if (widthButton > this.buttonForceDelete.Width)
            {
                this.buttonForceDelete.Left -= widthButton - this.buttonForceDelete.Width;
                this.buttonForceDelete.Width = widthButton;
            }

            this.linkWhereUsed.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Cloud", "ButtonWhereUsed");

        }

        private void DoTheming()
        {
            this.textPanel.ForeColor = this.textPanel.Style.ForeColor.Color = Stimulsoft.Base.Drawing.StiUX.Foreground;
            this.groupPanel.BackColor = Stimulsoft.Base.Drawing.StiUX.Background;
        }

        private void DoScaling()
        {
            // Uses the large error image as the dialog's warning icon.
            this.pictureBox.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Error(
                Stimulsoft.Base.StiImageSize.Large, true);
        }

        private void Build()
        {
            // A null resource leaves the message text empty.
            if (this.resource != null)
                this.textPanel.Text = string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("Messages", "ResourceCannotBeDeleted"), this.resource.Name);

            int left = 0;
            const int top = 1;

            // All buttons share one row. Each item steps the offset by I(165), and components
            // continue after the databases. The caption is cut to fit I(78), while the tooltip
            // shows the full "Name[Alias]".
            foreach (Stimulsoft.Report.Dictionary.PriviVel db in usedFileDatabases)
            {
                System.Drawing.Image img = Stimulsoft.Report.Images.StiReportImages.Dictionary.Database(Stimulsoft.Base.StiImageSize.Large, true);
                string text = db.Name + "[" + db.Alias + "]";

                var btn = new StiRibbonFavoriteButton
                {
                    Left = left,
                    Top = top,
                    Icon = img
                };
                btn.Text = Stimulsoft.Report.Design.Helpers.StiStringHelper.GetMeasureText(text, btn.Font, Stimulsoft.Base.StiScaleUI.I(78));

                var tooltip = new System.Windows.Forms.ToolTip();
                tooltip.SetToolTip(btn, text);

                left += Stimulsoft.Base.StiScaleUI.I(165);
                this.groupPanel.Controls.Add(btn);
            }

            foreach (Stimulsoft.Report.Components.StiComponent comp in usedComponents)
            {
                // The icon comes from the designer's toolbox image for the component's runtime
                // type.
                System.Drawing.Image img = this.designer.GetBigToolBoxImageType(comp.GetType(), typeof(Stimulsoft.Report.Components.StiComponent));

                var btn = new StiRibbonFavoriteButton
                {
                    Left = left,
                    Top = top,
                    Icon = img
                };
                btn.Text = Stimulsoft.Report.Design.Helpers.StiStringHelper.GetMeasureText(comp.Name, btn.Font, Stimulsoft.Base.StiScaleUI.I(78));

                var tooltip = new System.Windows.Forms.ToolTip();
                tooltip.SetToolTip(btn, comp.Name);

                left += Stimulsoft.Base.StiScaleUI.I(165);
                this.groupPanel.Controls.Add(btn);
            }
        }

        private void CheckState()
        {
            // A visible strip adds its height and a hidden one removes it, so this must run right
            // after every change to Visible.
            this.Height += this.groupPanel.Visible ? this.groupPanel.Height : -this.groupPanel.Height;
        }

        #endregion

        #region Handlers

        private void ButtonWhereUsed_Click(object sender, System.EventArgs e)
        {
            // Each click flips the strip, and CheckState then resizes the form to match.
            this.groupPanel.Visible = !this.groupPanel.Visible;
            this.CheckState();
        }

        #endregion

        #region Constructors

        public StiDeleteUsedResourceForm(StiDesignerControl designer, Stimulsoft.Report.Dictionary.StiResource resource, 
            System.Collections.Generic.List<Stimulsoft.Report.Dictionary.PriviVel> usedFileDatabeses, 
            System.Collections.Generic.List<Stimulsoft.Report.Components.StiComponent> components)
        {
            ((System.Windows.Forms.Form)this).InitializeNetCoreFont();

            this.DoubleBuffered = true;

            this.InitializeComponent();
            // In design mode only the layout is built, because there is no resource data to show.
            if (this.DesignMode)
                return;

            this.designer = designer;
            this.resource = resource;
            this.usedFileDatabases = usedFileDatabeses;
            this.usedComponents = components;

            this.DoTheming();
            this.DoScaling();

            this.Localize();
            // Build runs after Localize, so its message uses the localized format string.
            this.Build();

            // With fewer than three buttons, the strip and the form each lose 16 pixels. At the
            // designer size, the strip goes from 159 to 143.
            if (this.groupPanel.Controls.Count < 3)
            {
                this.groupPanel.Height -= 16;
                this.Height -= 16;
            }
            // The strip starts hidden, so this call subtracts its height and the dialog opens
            // collapsed.
            CheckState();
        }
        #endregion
    }
    #endregion
}
