/*
 * Builds the designer's style toolbar, which has a button that opens the style designer dialog and
 * a style box that assigns a named report style to the selected components. Init creates the
 * controls and subscribes Refresh to the designer's RefreshDesigner event. Refresh then shows the
 * first selected component's style in the box. The shared locked flag keeps the box's change
 * handler from writing that programmatic selection back into the components. Because Init can
 * return early or skip either control, the other members check each control for null before using
 * it.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Design.Toolbars
{
	/// <summary>
	/// Represents base class for Style Toolbox plugin tools.
	/// </summary>
	public class StiStyleToolbarService : StiToolbarService
	{
		#region Fields
		/// <summary>
		/// These two flags are read only in Init, so changing them after Init has no effect on a
		/// toolbar that already exists.
		/// </summary>
		private bool showStyleDesigner = true;
		private bool showStyles = true;
		
		/// <summary>
		/// Set to true while Refresh changes cbStyle.SelectedStyle, so that
		/// cbStyle_SelectedIndexChanged skips the undo save and the style writes for that change.
		/// </summary>
		private bool locked = false;
		#endregion;

		#region Properties
		/// <summary>
		/// Gets a name of Style Toolbox plugin tools.
		/// </summary>
		public override string ServiceName
		{
			get
			{
				return StiLocalization.Get("Toolbars", "ToolbarStyle");
			}
		}

		/// <summary>
		/// Gets index of position in Style Toolbox plugin tools.
		/// </summary>
		public override int Position
		{
			get
			{
				return 8;
			}
		}

		/// <summary>
		/// Stays null when ShowStyleDesigner is false or Init returned early; cbStyle below behaves
		/// the same way with ShowStyles.
		/// </summary>
		private StiToolButton tbStyleDesigner = null;

		private StiStyleBox cbStyle = null;

		private ImageList ilStyles = null;
		#endregion

		#region Events
		/// <summary>
		/// The box shows the style of the first selected component, matched by name against
		/// Report.Styles. For example, a component whose ComponentStyle is "Title" selects the
		/// "Title" style if the report has one. With no match or no selection, the box is cleared.
		/// </summary>
		private void Refresh(object sender, System.EventArgs e)
		{
			if (ToolBar.Visible && Report != null)
			{
				locked = true;
				
				if (cbStyle != null)
				{
					string componentStyle = null;
					// Only the first selected component is consulted, so with a mixed selection
					// the box shows that component's style alone.
					if (Designer.SelectedComponentsOnPage != null && Designer.SelectedComponentsOnPage.Count > 0) 
						componentStyle = Designer.SelectedComponentsOnPage[0].ComponentStyle;
					
					foreach (StiStyle style in Report.Styles)
					{
						if (style.Name == componentStyle)
						{
							cbStyle.SelectedStyle = style;
							locked = false;
							// This early-return path sets the enabled state itself because it
							// skips the final two lines. Report is non-null here, so both controls
							// become enabled.
							if (tbStyleDesigner != null)tbStyleDesigner.Enabled = !(Report == null);
							cbStyle.Enabled = !(Report == null);
							return;
						}
					}
				}

				if (cbStyle != null)cbStyle.SelectedStyle = null;
				locked = false;
			}

			// When the toolbar is hidden or Report is null, only the enabled state is updated, and
			// a null Report disables both controls.
			if (tbStyleDesigner != null)tbStyleDesigner.Enabled = !(Report == null);
			if (cbStyle != null)cbStyle.Enabled = !(Report == null);
		}
		#endregion

		#region Parameters
        /// <summary>
        /// Gets or sets a value which indicates than show Style Designer tool in Style Toolbar.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowStyleDesigner
        {
            get
            {
                return showStyleDesigner;
            }
            set
            {
                showStyleDesigner = value;
            }
        }

        /// <summary>
        /// Gets or sets a value which indicates than show the style list in Style Toolbar.
        /// </summary>
        [StiServiceParam]
        [StiCategory("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowStyles
        {
            get
            {
                return showStyles;
            }
            set
            {
                showStyles = value;
            }
        }
		#endregion

        /// <summary>
        /// Invokes the Style Designer form.
        /// </summary>
        private void tbStyleDesigner_Click(object sender, System.EventArgs e)
        {
            // The dialog edits Report.Styles. Once it closes, the styles are applied to the report
            // and the designer is redrawn, whatever the dialog's result.
            using (StiStyleDesigner nsf = new StiStyleDesigner(Designer, Designer.Report, Report.Styles))
            {
                if (Designer != null)
                    Designer.AddOwnedForm(nsf);
                
                nsf.ShowDialog();
                Report.ApplyStyles();
                Designer.Refresh();
            }
        }

        /// <summary>
        /// Ignored while locked. Otherwise it saves one undo point for the whole selection and then
        /// sets every selected component's style; a null selection writes an empty string.
        /// </summary>
        private void cbStyle_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!locked)
            {
                Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Style"), true);

                foreach (StiComponent component in Designer.SelectedComponentsOnPage)
                {
                    if (cbStyle.SelectedStyle == null)
                        component.ComponentStyle = "";
                    else
                        component.ComponentStyle = cbStyle.SelectedStyle.Name;
                }
                Designer.Refresh();
                // Raised after all components are updated, so that selection listeners see the new
                // ComponentStyle values.
                Designer.InvokeSelectedObjectsChanged();
            }
        }

        /// <summary>
        /// Invokes the Style Designer form.
        /// </summary>
        public void InvokeStyleDesigner()
        {
            // Calls the click handler directly, so it works even when the button was never
            // created.
            tbStyleDesigner_Click(null, EventArgs.Empty);
        }

        #region Service
        public static StiStyleToolbarService GetService()
		{
			return StiStyleToolbarService.GetService(null);
		}

		/// <summary>
		/// Searches the designer's service collection, or the global configuration when designer is
		/// null. Only an exact StiStyleToolbarService type matches, so a subclass is not returned,
		/// and the method returns null if nothing matches.
		/// </summary>
		public static StiStyleToolbarService GetService(StiDesigner designer)
		{
            #region Get service from collection
            StiServiceContainer services = null;
            if (designer != null) services = designer.Services.GetServices(typeof(StiToolbarService), false);
            else services = StiConfig.Services.GetServices(typeof(StiToolbarService), false);
            foreach (StiToolbarService service in services)
            {
                if (service.GetType() == typeof(StiStyleToolbarService))
                {
                    return service as StiStyleToolbarService;
                }
            }
            #endregion

			return null;
		}
		#endregion

        #region Main override methods
        /// <summary>
        /// Localizes a service.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            // Reapplies the localized caption and tooltips, for example after a language change.
            if (ToolBar != null)ToolBar.Text = StiLocalization.Get("Toolbars", "ToolbarStyle");
            if (tbStyleDesigner != null)Designer.ToolTip.SetToolTip(tbStyleDesigner, StiHint.CreateHint(StiLocalization.Get("Toolbars", "StyleDesigner")));
            if (cbStyle != null)Designer.ToolTip.SetToolTip(cbStyle, StiHint.CreateHint(StiLocalization.Get("Toolbars", "Styles")));
        }

        /// <summary>
        /// Initializes a service and specifies the StiDesigner object.
        /// </summary>
        /// <param name="designer">StiDesigner object which uses a service.</param>
        public override void Init(StiDesigner designer)
        {
            // On the web or without full trust, the method returns before base.Init, so no toolbar
            // or controls are built and Refresh is never subscribed.
            if (StiConfig.IsWeb || !(StiOptions.Engine.FullTrust))			return;
            base.Init(designer);

            #region Image List
            ilStyles = new ImageList();
            ilStyles.ColorDepth = ColorDepth.Depth32Bit;
            ilStyles.ImageSize = new System.Drawing.Size(16, 16);
            ilStyles.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Style.StyleDesigner.bmp"));
            ilStyles.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Style.StyleSet.bmp"));
            ilStyles.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Style.StyleGet.bmp"));
            #endregion

            // The toolbar starts hidden, and its layout stays suspended until every control is
            // added. ResumeLayout and DoAutoSize then size it once.
            ToolBar = new StiToolBar();
            ToolBar.SuspendLayout();
            ToolBar.Size = new System.Drawing.Size(28, 28);
            ToolBar.Text = StiLocalization.Get("Toolbars", "ToolbarStyle");
            ToolBar.Visible = false;

            #region Add buttons
            if (ShowStyleDesigner)
                this.Add(ref this.tbStyleDesigner, 
                    this.ilStyles, 
                    0, 
                    StiLocalization.Get("Toolbars", "StyleDesigner"), 
                    new System.EventHandler(this.tbStyleDesigner_Click));

            AddToolButtonSeparator();

            if (ShowStyles)
            {
                cbStyle = new StiStyleBox();
                cbStyle.Designer = designer;
                cbStyle.Size = new System.Drawing.Size(80, 22);
                cbStyle.Dock = DockStyle.Left;
                cbStyle.SelectedIndexChanged += new EventHandler(cbStyle_SelectedIndexChanged);
                Designer.ToolTip.SetToolTip(cbStyle, StiHint.CreateHint(StiLocalization.Get("Toolbars", "Styles")));
                ToolBar.Controls.Add(cbStyle);
                // Moves the box to the front of the z-order, which WinForms docking uses to order
                // the left-docked controls.
                ToolBar.Controls.SetChildIndex(cbStyle, 0);
            }
            #endregion

            CreateToolButtons();

            Designer.PanelToolBars.Controls.Add(ToolBar);
            ToolBar.CheckSeparators();
            ToolBar.ResumeLayout();
            ToolBar.DoAutoSize();
            
            // Subscribed last, after the controls exist, because Refresh reads them.
            designer.RefreshDesigner += new System.EventHandler(this.Refresh);
        }

        /// <summary>
        /// Disposes a service.
        /// </summary>
        public override void Dispose()
        {
            // The Designer link of cbStyle is cleared before the box is disposed, and each field
            // is set to null so the null checks elsewhere see that the control is gone.
            base.Dispose();
            DisposeComponent(ilStyles);
            ilStyles = null;
            DisposeComponent(tbStyleDesigner);
            tbStyleDesigner = null;
            if (cbStyle != null)cbStyle.Designer = null;
            DisposeComponent(cbStyle);
            cbStyle = null;
        }
        #endregion
    }
}
