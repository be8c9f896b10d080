/*
 * Shows compiler errors and report rendering messages in a list docked to the bottom of the report
 * designer, and jumps to an error's position in the code editor on double-click. Init creates the
 * list box and subscribes to three designer events, so it must run before any messages arrive. A
 * clear request empties the list, compiler results replace its contents with CompilerError
 * objects, and rendering messages are appended as strings. Both showing paths then make the dock
 * panel visible, selected and expanded.
 */
namespace Stimulsoft.Report.Design.Panels
{
	[Stimulsoft.Base.Services.StiServiceBitmap(typeof(Stimulsoft.Report.Design.Panels.StiMessagesPanelService), "Stimulsoft.Report.Design.Bmp.Panels.Messages.bmp")]
	public class StiMessagesPanelService : StiPanelService
	{        
		#region Properties
		/// <summary>
		/// Gets a panel name.
		/// </summary>
		public override string ServiceName
		{
			get
			{
				return Stimulsoft.Base.Localization.StiLocalization.Get("Panels", "Messages");
			}
		}

		/// <summary>
		/// Gets a shortcut of panel.
		/// </summary>
		public override System.Windows.Forms.Shortcut Shortcut
		{
			get
			{
				return System.Windows.Forms.Shortcut.CtrlShiftM;
			}
		}

		/// <summary>
		/// Gets a docking style of panel.
		/// </summary>
		public override System.Windows.Forms.DockStyle DockStyle
		{
			get
			{
				return System.Windows.Forms.DockStyle.Bottom;
			}
		}
		#endregion

		#region Methods
		private void OnClearingCompilerMessages(object sender, System.EventArgs e)
		{
            this.lbCompilerMessages.Items.Clear();
		}

		private void OnShowingCompilerResults(object sender, System.EventArgs e)
		{
            // Compiler results replace the whole list, unlike rendering messages, which are
            // appended.
            this.lbCompilerMessages.Items.Clear();
            foreach (System.CodeDom.Compiler.CompilerError error in this.Designer.CompilerResults.Errors)
            {
                this.lbCompilerMessages.Items.Add(error);
            }

			#region Show panel
			// When the panel has been closed, its control is taken out of the manager's closed
			// list, wrapped in a new docking panel and docked to the designer form on the side
			// given by DockStyle (Bottom). It is then made the selected tab and expanded.
			if (!this.DockingControl.IsVisible)
			{
				this.Designer.DockingManager.ClosedControls.Remove(this.DockingControl);

				Stimulsoft.Controls.StiDockingPanel panel = new Stimulsoft.Controls.StiDockingPanel(this.Designer.DockingManager);
				panel.Controls.Add(this.DockingControl);
				panel.DockPanelToForm((System.Windows.Forms.Form)this.Designer, this.DockStyle);

				Stimulsoft.Controls.StiDockingPanel dockingPanel = this.DockingControl.Parent as Stimulsoft.Controls.StiDockingPanel;
				dockingPanel.SelectedControl = this.DockingControl;
				if (dockingPanel.Collapsed) dockingPanel.Collapsed = false;
			}
            // This also covers a panel that was visible but collapsed. The direct cast requires
            // the control's parent to be a StiDockingPanel.
            if (((Stimulsoft.Controls.StiDockingPanel)this.DockingControl.Parent).Collapsed) ((Stimulsoft.Controls.StiDockingPanel)this.DockingControl.Parent).Collapsed = false;
			#endregion
		}

		private void OnShowingReportRenderingMessages(object sender, System.EventArgs e)
		{
            System.Collections.Specialized.StringCollection stringCollection = null;
			
			// The report's own messages take priority. Those of the compiled report are used only
			// when the report has none, so the two collections are never listed together.
			if (this.Report.ReportRenderingMessages != null && this.Report.ReportRenderingMessages.Count > 0)
				stringCollection = this.Report.ReportRenderingMessages;

            if (stringCollection == null && this.Report.CompiledReport != null
                && this.Report.CompiledReport.ReportRenderingMessages != null && this.Report.CompiledReport.ReportRenderingMessages.Count > 0)
                    stringCollection = this.Report.CompiledReport.ReportRenderingMessages;

            // With no messages the method returns before touching the panel, so the panel is not
            // opened for a run without messages.
            if (stringCollection == null) return;

            // The list is not cleared here, so these strings follow any compiler errors already
            // shown.
            foreach (string text in stringCollection)
            {
                this.lbCompilerMessages.Items.Add(text);
            }

            #region Show panel
            if (!this.DockingControl.IsVisible)
            {
                this.Designer.DockingManager.ClosedControls.Remove(this.DockingControl);

                Stimulsoft.Controls.StiDockingPanel panel = new Stimulsoft.Controls.StiDockingPanel(this.Designer.DockingManager);
                panel.Controls.Add(this.DockingControl);
                panel.DockPanelToForm((System.Windows.Forms.Form)this.Designer, this.DockStyle);

                Stimulsoft.Controls.StiDockingPanel dockingPanel = this.DockingControl.Parent as Stimulsoft.Controls.StiDockingPanel;
                dockingPanel.SelectedControl = this.DockingControl;
                if (dockingPanel.Collapsed) dockingPanel.Collapsed = false;
            }
            if (((Stimulsoft.Controls.StiDockingPanel)this.DockingControl.Parent).Collapsed) ((Stimulsoft.Controls.StiDockingPanel)this.DockingControl.Parent).Collapsed = false;
            #endregion
        }

		private void lbCompilerMessages_DoubleClick(object sender, System.EventArgs e)
		{
			if (this.lbCompilerMessages.SelectedIndex>-1)
			{
                // Only CompilerError items navigate. Strings added from rendering messages or
                // WriteMessage give null from the 'as' cast and are ignored.
                System.CodeDom.Compiler.CompilerError error = this.lbCompilerMessages.Items[this.lbCompilerMessages.SelectedIndex] as System.CodeDom.Compiler.CompilerError;

                if (error != null)
                {
                    // Without a config service, the code tab is treated as visible.
                    bool tabVisible = true;
                    StiDesignerConfigService cfg = this.Designer.Services.GetService(typeof(StiDesignerConfigService)) as StiDesignerConfigService;
                    if (cfg != null)
                    {
                        tabVisible = cfg.CodeTabVisible;
                    }

                    // The code tab is selected only when it is not already current and is allowed
                    // to show. Focus then goes back to the list so the selection stays active.
                    if (this.Designer.TabControl.SelectedIndex != this.Designer.PageCodeIndex)
                    {
                        if (tabVisible)
                        {
                            this.Designer.TabControl.SelectedIndex = this.Designer.PageCodeIndex;
                            this.lbCompilerMessages.Focus();
                        }
                    }
                    this.Designer.CodeEditor.Goto(error.Line - 1, error.Column - 1);
                }
			}
		}

		/// <summary>
		/// Get service of defined type for current designer.
		/// </summary>
		public static StiMessagesPanelService GetService()
		{
			return GetService(null);
		}

		/// <summary>
		/// Get service of defined type for defined designer.
		/// </summary>
		public static StiMessagesPanelService GetService(StiDesigner designer)
		{
			Stimulsoft.Base.Services.StiServiceContainer services = null;
			// A null designer makes the lookup use the global StiConfig service list instead of a
			// designer's own services.
			if (designer != null)
			{
				services = designer.Services.GetServices(typeof(StiPanelService), false);
			}
			else
			{
				services = StiConfig.Services.GetServices(typeof(StiPanelService), false);
			}

			foreach (Stimulsoft.Report.Design.Panels.StiPanelService service in services)
			{
				// The exact type must match, so a subclass of this service is not returned. Null
				// comes back when no match is registered.
				if (service.GetType() == typeof(Stimulsoft.Report.Design.Panels.StiMessagesPanelService))
				{
					return service as StiMessagesPanelService;
				}
			}
			return null;
		}

        public void WriteMessage(string text)
        {
            // Adds a plain string without opening the panel; double-clicking such an entry does
            // nothing.
            this.lbCompilerMessages.Items.Add(text);
        }
		#endregion

		#region override
		public override void Init(StiDesigner designer)
		{			
			base.Init (designer);
			// The panel image is loaded only outside web mode and under full trust.
			if (!StiConfig.IsWeb && StiOptions.Engine.FullTrust)
				this.DockingControl.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Panels.Messages.bmp");

            #region lbCompilerResults
            this.lbCompilerMessages = new System.Windows.Forms.ListBox();
            this.lbCompilerMessages.HorizontalScrollbar = true;
            this.lbCompilerMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbCompilerMessages.DoubleClick += new System.EventHandler(this.lbCompilerMessages_DoubleClick);
            // These subscriptions tie the list to the designer's compile and render cycle. Each
            // Init call adds another set of handlers to the given designer.
            designer.ClearingCompilerResults += new System.EventHandler(this.OnClearingCompilerMessages);
            designer.ShowingCompilerResults += new System.EventHandler(this.OnShowingCompilerResults);
            designer.ShowingReportRenderingMessages += new System.EventHandler(this.OnShowingReportRenderingMessages);
			#endregion
			
			#region DockingControl
			this.DockingControl.Controls.Add(this.lbCompilerMessages);
			#endregion
		}

        public override void Dispose()
        {
            base.Dispose();

            // The list box is disposed only after the base panel, and the reference is then
            // dropped.
            DisposeComponent(this.lbCompilerMessages);
            this.lbCompilerMessages = null;
        }
        #endregion

        #region Fields
        private System.Windows.Forms.ListBox lbCompilerMessages;
        #endregion
    }
}
