/*
 * Builds an optional designer toolbar with up to three buttons that open the data store, the pages
 * manager and the services configurator through the designer's main menu service. Init creates the
 * toolbar and adds each button only when its Show option is on. It then docks the toolbar, applies
 * tooltips and subscribes to the designer's refresh event. From then on, the refresh handler
 * enables the buttons only while a report is loaded. Localize reapplies captions and tooltips, and
 * Dispose drops the button references. A button field stays null when its option was off, when
 * Init returned early or after Dispose, so every member checks for null before use.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report;

namespace Stimulsoft.Report.Design.Toolbars
{
    public class StiToolsToolbarService : StiToolbarService
    {
        #region Buttons
        private ButtonItem buttonDataStore;

        private ButtonItem buttonPagesManager;

        private ButtonItem buttonServicesConfigurator;

        #endregion

        #region Common properties
        public override string ServiceName => StiLocalization.Get("Toolbars", "ToolbarTools");

        public override int Position => 8;

        public override int DefaultDockLine => 3;

        public override bool DefaultVisible => false;
        #endregion

        #region Event handlers
        /// <summary>
        /// Attached to RefreshDesigner in Init. It does nothing while the toolbar is hidden, so
        /// button states are only updated while it is visible. The layout is suspended so that the
        /// three Enabled changes are applied in one pass.
        /// </summary>
        private void DesignerRefresh_Refresh(object sender, EventArgs e)
        {
            if (!ToolBar.Visible) return;

            ToolBar.SuspendLayout();

            if (buttonDataStore != null)
                buttonDataStore.Enabled = Report != null;

            if (buttonPagesManager != null)
                buttonPagesManager.Enabled = Report != null;

            if (buttonServicesConfigurator != null)
                buttonServicesConfigurator.Enabled = Report != null;

            ToolBar.ResumeLayout();
        }

        /// <summary>
        /// The main menu service is looked up for this designer on every click rather than cached.
        /// If it is missing, a localized error naming it is logged and shown, and nothing else
        /// happens.
        /// </summary>
        private void ButtonDataStore_Click(object sender, EventArgs e)
        {
            var service = StiMainMenuService.GetService(Designer);
            if (service == null)
            {
                var message = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(message);
                return;
            }
            service.InvokeDataStore();
        }

        /// <summary>
        /// Same lookup and error path as the data store button, ending in the pages manager call.
        /// </summary>
        private void ButtonPagesManager_Click(object sender, EventArgs e)
        {
            var service = StiMainMenuService.GetService(Designer);
            if (service == null)
            {
                var message = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(message);
                return;
            }
            service.InvokePagesManager();
        }

        /// <summary>
        /// Same lookup and error path as the data store button, ending in the services configurator
        /// call.
        /// </summary>
        private void ButtonServicesConfigurator_Click(object sender, EventArgs e)
        {
            var service = StiMainMenuService.GetService(Designer);
            if (service == null)
            {
                var message = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(message);
                return;
            }
            service.InvokeServicesConfigurator();
        }

        #endregion

        #region Properties
        /// <summary>
        /// This and the other Show properties store nothing in the instance: they read and write
        /// the static StiOptions toolbar settings. Buttons are only created in Init, so a change
        /// here shows up the next time the toolbar is initialized.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public virtual bool ShowModifiers
        {
            get
            {
                return StiOptions.Designer.Toolbars.ToolsToolbar.ShowModifiers;
            }
            set
            {
                StiOptions.Designer.Toolbars.ToolsToolbar.ShowModifiers = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public virtual bool ShowPagesManager
        {
            get
            {
                return StiOptions.Designer.Toolbars.ToolsToolbar.ShowPagesManager;
            }
            set
            {
                StiOptions.Designer.Toolbars.ToolsToolbar.ShowPagesManager = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public virtual bool ShowDataStore
        {
            get
            {
                return StiOptions.Designer.Toolbars.ToolsToolbar.ShowDataStore;
            }
            set
            {
                StiOptions.Designer.Toolbars.ToolsToolbar.ShowDataStore = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public virtual bool ShowConfigurator
        {
            get
            {
                return StiOptions.Designer.Toolbars.ToolsToolbar.ShowConfigurator;
            }
            set
            {
                StiOptions.Designer.Toolbars.ToolsToolbar.ShowConfigurator = value;
            }
        }

        #endregion

        /// <summary>
        /// With super tooltips enabled, each existing button gets a rich tooltip built with the
        /// global measure graphics and a per-button key. Otherwise it gets plain tooltip text.
        /// Nothing happens before a designer is set.
        /// </summary>
        private void LocalizeSuperToolTip()
        {
            if (Designer == null) return;

            if (StiOptions.Designer.ShowSuperToolTip)
            {
                var graphics = StiReport.GlobalMeasureGraphics;

                if (buttonDataStore != null)
                    SetSuperToolTip(buttonDataStore, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuToolsDataStore")), "DataStore", graphics);

                if (buttonPagesManager != null)
                    SetSuperToolTip(buttonPagesManager, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuToolsPagesManager")), "PagesManager", graphics);

                if (buttonServicesConfigurator != null)
                    SetSuperToolTip(buttonServicesConfigurator, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuToolsServicesConfigurator")), "ServicesConfigurator", graphics);
            }
            else
            {
                if (buttonDataStore != null)
                    buttonDataStore.Tooltip = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuToolsDataStore"));

                if (buttonPagesManager != null)
                    buttonPagesManager.Tooltip = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuToolsPagesManager"));

                if (buttonServicesConfigurator != null)
                    buttonServicesConfigurator.Tooltip = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuToolsServicesConfigurator"));
            }
        }

        /// <summary>
        /// Passing null makes the lookup use the global StiDesignerOptions.Toolbars list instead of
        /// a designer's services.
        /// </summary>
        public static new StiToolsToolbarService GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// The global list matches the exact type only, so a subclass is not found there. The
        /// designer branch uses OfType, so it also returns a subclass instance.
        /// </summary>
        public static new StiToolsToolbarService GetService(StiDesignerControl designer)
        {
            if (designer == null)
                return StiDesignerOptions.Toolbars.FirstOrDefault(c => c.GetType() == typeof(StiToolsToolbarService)) as StiToolsToolbarService;

            return designer.Services.GetServices(typeof(StiToolbarService)).OfType<StiToolsToolbarService>().FirstOrDefault();
        }

        /// <summary>
        /// ToolBar is null-checked because Init may have returned before creating it.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            LocalizeSuperToolTip();

            if (ToolBar != null)
            {
                ToolBar.Text = StiLocalization.Get("Toolbars", "ToolbarTools");
            }

            if (buttonDataStore != null)
                buttonDataStore.Text = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuToolsDataStore"));

            if (buttonPagesManager != null)
                buttonPagesManager.Text = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuToolsPagesManager"));

            if (buttonServicesConfigurator != null)
                buttonServicesConfigurator.Text = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuToolsServicesConfigurator"));
        }

        /// <summary>
        /// In a web configuration or without full trust, Init returns before base.Init and
        /// CreateToolbar. In that case the toolbar, the buttons and the refresh subscription are
        /// never set up.
        /// </summary>
        public override void Init(StiDesignerControl designer)
        {
            if (StiOptions.Configuration.IsWeb || !StiOptions.Engine.FullTrust) return;

            base.Init(designer);

            // The toolbar must exist before SuspendLayout and the Add calls, which place buttons
            // on it.
            CreateToolbar();
            ToolBar.SuspendLayout();

            ToolBar.Text = StiLocalization.Get("Toolbars", "ToolbarTools");

            if (ShowDataStore)
            {
                // Add assigns the field through ref, so the Name can only be set after this call.
                Add(ref buttonDataStore, StiLocalization.Get("MainMenu", "menuToolsDataStore"), ButtonDataStore_Click);
                buttonDataStore.Name = "buttonDataStore";
            }

            if (ShowPagesManager)
            {
                Add(ref buttonPagesManager, StiLocalization.Get("MainMenu", "menuToolsPagesManager"), ButtonPagesManager_Click);
                buttonPagesManager.Name = "buttonPagesManager";
            }

            if (ShowConfigurator)
            {
                Add(ref buttonServicesConfigurator, StiLocalization.Get("MainMenu", "menuToolsServicesConfigurator"), ButtonServicesConfigurator_Click);
                buttonServicesConfigurator.Name = "buttonServicesConfigurator";
            }

            // Docking and tooltips follow the button creation so that they cover all the buttons
            // that were added.
            AddToolbarToDockSite();
            LocalizeSuperToolTip();
            ToolBar.ResumeLayout();
            // Subscribing last means the refresh handler only runs once the toolbar and its
            // buttons are ready.
            designer.RefreshDesigner += DesignerRefresh_Refresh;
        }

        /// <summary>
        /// The base cleanup runs first. The button fields are then cleared, and later handlers skip
        /// them through their null checks.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            buttonDataStore = null;
            buttonPagesManager = null;
            buttonServicesConfigurator = null;
        }
    }
}
