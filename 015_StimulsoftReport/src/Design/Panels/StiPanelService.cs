/*
 * Serves as the base for designer panels that live in a dockable window. Init builds a docking
 * panel holding one docking control and docks it to the designer on the side a subclass picks
 * through DockStyle. Closing the control refreshes the designer. Localize and Init both set the
 * control's caption from ServiceName, so Localize expects Init to have run. Dispose releases the
 * panel, then the control, and clears both fields.
 */
namespace Stimulsoft.Report.Design.Panels
{

    #region StiPanelService
    [
    Stimulsoft.Base.Services.StiServiceCategoryBitmap(typeof(StiPanelService), "Stimulsoft.Report.Design.Bmp.Panels.PanelService.bmp"),
    Stimulsoft.Base.Services.StiServiceBitmap(typeof(StiPanelService), "Stimulsoft.Report.Design.Bmp.Panels.PanelService.bmp")
    ]
    public abstract class StiPanelService : StiDesignerInitService
    {



        #region Methods
        public override void Localize()
        {
            base.Localize();
            this.DockingControl.Text = this.ServiceName;
        }

        private void OnClosed(object sender, System.EventArgs e)
        {
            this.Designer.Refresh();
        }
        #endregion

        #region IStiDesignerService Members

        /// <summary>
        /// Sealed, so every panel service reports the same localized category and the same
        /// ServiceType.
        /// </summary>
        public override sealed string ServiceCategory
        {
            get
            {
                return Stimulsoft.Base.Localization.StiLocalization.Get("Services", "categoryPanels");
            }
        }

        public override sealed System.Type ServiceType
        {
            get
            {
                return typeof(StiPanelService);
            }
        }

        public override void Init(Report.Design.StiDesigner designer)
        {
            base.Init(designer);

            this.DockingPanel = new Stimulsoft.Controls.StiDockingPanel(designer.DockingManager);
            // Width used when the panel is undocked into a floating window.
            this.DockingPanel.FloatingWidth = 300;

            this.DockingControl = new Stimulsoft.Controls.StiDockingControl();
            this.DockingControl.Closed += new System.EventHandler(this.OnClosed);

            this.DockingPanel.Controls.Add(this.DockingControl);

            this.DockingControl.Text = this.ServiceName;

            this.DockingPanel.DockPanelToForm(designer, this.DockStyle);

            // The control's Guid is keyed by the concrete subclass name, so each panel type gets
            // its own identifier.
            this.DockingControl.Guid = this.GetType().Name;
        }
        #endregion

        #region Properties
        public virtual System.Windows.Forms.Shortcut Shortcut
        {
            get
            {
                return System.Windows.Forms.Shortcut.None;
            }
        }

        public Stimulsoft.Controls.StiDockingControl DockingControl;
        protected Stimulsoft.Controls.StiDockingPanel DockingPanel;

        public abstract System.Windows.Forms.DockStyle DockStyle
        {
            get;
        }
        #endregion

        #region IDisposable Members
        protected void DisposeComponent(System.ComponentModel.Component component)
        {
            // Any exception from disposing is swallowed, so one failing component does not stop
            // the rest of Dispose.
            try
            {
                if (component != null)
                {
                    component.Dispose();
                }
            }
            catch
            {
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            this.DisposeComponent(this.DockingPanel);
            this.DockingPanel = null;
            this.DisposeComponent(this.DockingControl);
            this.DockingControl = null;
        }
        #endregion		
    }
    #endregion
}
