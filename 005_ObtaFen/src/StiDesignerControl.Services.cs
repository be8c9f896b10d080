using System.Collections.Generic;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using ObtaFen.Controls;
using ObtaFen.ContextTools;
using ObtaFen.Panels;
using ObtaFen.Ribbon;
using ObtaFen.Tools;
using ObtaFen.Toolbars;

namespace ObtaFen
{
    /// <summary>
    /// The designer control's services: the page view and its builder, the tools, the undo history, the
    /// panels and the toolbox, each made with the control and handed the control in its Init.
    /// </summary>
    public partial class StiDesignerControl
    {
        #region Properties.Services
        public StiCloudBuilder Builder { get; private set; }

        public StiCreateToolService CreateTool { get; private set; }

        public StiCloudStyleToolService StyleToolService { get; private set; }

        public StiCloudReportTreePanelService ReportTreePanelService { get; private set; }

        public StiCloudToolboxToolbarService ToolboxToolbarService { get; private set; }

        public StiCloudToolboxStandardToolbarService ToolboxStandardToolbarService { get; private set; }

        public Stimulsoft.Report.Wpf.StiCloudToolTipService ToolTipService { get; } = new Stimulsoft.Report.Wpf.StiCloudToolTipService();
        #endregion

        /// <summary>The context tools of the assembly (each a StiCloudCTService with a constructor without parameters).</summary>
        private static List<StiCloudCTService> ContextServices
        {
            get
            {
                if (contextServices == null)
                {
                    contextServices = new List<StiCloudCTService>();
                    foreach (var type in typeof(StiCloudCTService).Assembly.GetTypes())
                    {
                        if (type.IsAbstract || !typeof(StiCloudCTService).IsAssignableFrom(type) || type.GetConstructor(System.Type.EmptyTypes) == null) continue;
                        contextServices.Add((StiCloudCTService)System.Activator.CreateInstance(type));
                    }
                }
                return contextServices;
            }
        }
        private static List<StiCloudCTService> contextServices;

        /// <summary>The ribbon's tabs (home, insert, report, layout) that act on the selection.</summary>
        internal StiRibbonMenuControl RibbonMenu { get; private set; }

        #region Methods.Services
        /// <summary>Makes the services and hands each the control (called once, from the constructor).</summary>
        partial void InitServices()
        {
            this.Builder = new StiCloudBuilder(this);
            this.Unloaded += (sender, e) => this.IsDisposed = true;

            this.CreateTool = new StiCreateToolService();
            this.CreateTool.Init(this);
            this.StyleToolService = new StiCloudStyleToolService();
            this.StyleToolService.Init(this);

            this.ReportTreePanelService = new StiCloudReportTreePanelService();
            this.ReportTreePanelService.Init(this);
            this.ActivePanelService = this.ReportTreePanelService;

            // The ribbon's tabs go above the page tabs; the toolbox fills its insert tab.
            this.RibbonMenu = new StiRibbonMenuControl(this);
            DockPanel.SetDock(this.RibbonMenu, System.Windows.Controls.Dock.Top);
            ((DockPanel)this.ribbonWindowBorder.Content).Children.Insert(1, this.RibbonMenu);

            // The application menu (File): its button and right-hand buttons go into the ribbon window border.
            this.NativeRibbonMenu = new StiCloudNativeRibbonMenu(this, this.Parameters.StartScreen);
            this.NativeRibbonMenu.Init();

            this.ToolboxToolbarService = new StiCloudToolboxToolbarService();
            this.ToolboxToolbarService.Init(this);
            this.ToolboxStandardToolbarService = new StiCloudToolboxStandardToolbarService();
            this.ToolboxStandardToolbarService.Init(this);

            this.DictionaryPanelService = new StiCloudDictionaryPanelService();
            this.DictionaryPanelService.Init(this);
            this.StatusBarService = new StiCloudStatusBarService();
            this.StatusBarService.Init(this);
        }

        partial void OnReportSet()
        {
            this.Builder?.BuildReport();
        }

        /// <summary>The context tools that apply to the component (its top panel buttons and menu items).</summary>
        public List<StiCloudCTService> GetComponentsContextServices(StiComponent component)
        {
            var services = new List<StiCloudCTService>();
            if (component == null) return services;

            foreach (var service in ContextServices)
            {
                var type = service.GetInterfaceType();
                if (type == null || type.IsInstanceOfType(component))
                    services.Add(service);
            }

            return services;
        }
        #endregion
    }
}
