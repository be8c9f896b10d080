using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Panels;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The members of the designer control that its panels, forms and actions read: the options
    /// of the dictionary (kept in the settings), the configuration, the state of the dashboard
    /// styles and of the in-place editor, the docking of panels and the report set from an open.
    /// </summary>
    public partial class StiDesignerControl
    {
        #region Events
        /// <summary>
        /// Occurs when the styles of the selected components change (the style gallery follows).
        /// </summary>
        public event EventHandler SelectedStylesChanged;

        public void InvokeSelectedStylesChanged() => SelectedStylesChanged?.Invoke(this, EventArgs.Empty);
        #endregion

        #region Properties.Dictionary
        /// <summary>
        /// A double click on a column of the dictionary puts a text with it on the page.
        /// </summary>
        public bool CreateFieldOnDoubleClick
        {
            get
            {
                return StiSettings.GetBool("Designer", "CreateFieldOnDoubleClick", false);
            }
            set
            {
                StiSettings.Load();
                StiSettings.Set("Designer", "CreateFieldOnDoubleClick", value);
                StiSettings.Save();
            }
        }

        /// <summary>
        /// A column dragged from the dictionary brings a text with its name above it.
        /// </summary>
        public bool CreateLabel
        {
            get
            {
                return StiSettings.GetBool("Designer", "CreateLabel", false);
            }
            set
            {
                StiSettings.Load();
                StiSettings.Set("Designer", "CreateLabel", value);
                StiSettings.Save();
            }
        }

        /// <summary>
        /// The dictionary shows its search box.
        /// </summary>
        public bool DictionarySearch
        {
            get
            {
                return StiSettings.GetBool("Designer", "DictionarySearch", true);
            }
            set
            {
                StiSettings.Load();
                StiSettings.Set("Designer", "DictionarySearch", value);
                StiSettings.Save();
            }
        }

        /// <summary>
        /// The configuration service of the designer (its copy of StiDesignerOptions.DesignerConfig), null
        /// when none is registered.
        /// </summary>
        public StiDesignerConfigService DesignerConfig =>
            Services.GetServices(typeof(StiDesignerConfigService)).ToArray().OfType<StiDesignerConfigService>().FirstOrDefault();
        #endregion

        #region Properties.State
        /// <summary>
        /// The key of the report in Google Drive when it was opened from there, else null.
        /// </summary>
        public string ReportGoogleDriveItemKey { get; set; }

        /// <summary>
        /// The type of the dashboard element whose style the style tool takes last.
        /// </summary>
        public Type CurrentDashboardElementType { get; set; }

        /// <summary>
        /// The custom style of that element, null for a predefined one.
        /// </summary>
        public string CurrentDashboardCustomStyleName { get; set; }

        /// <summary>
        /// True while the in-place text editor is open on the page.
        /// </summary>
        public bool InplaceTextEditorActivated { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Localizes the designer again: its panels, toolbars and the ribbon, after the language
        /// is changed.
        /// </summary>
        public void LocalizeDesigner()
        {
            foreach (StiService service in Services)
                (service as StiDesignerInitService)?.Localize();

            RibbonDesignerUserControl?.Localize();
            Refresh();
        }

        public static void DockPanelOpen(StiPanelService service)
        {
            if (service?.DockingItem == null) return;

            service.DockingItem.Visible = true;
            service.DockingItem.Selected = true;
            service.DockingBar?.RecalcLayout();
        }

        public static void DockPanelClose(StiPanelService service)
        {
            if (service?.DockingItem == null) return;

            service.DockingItem.Visible = false;
            service.DockingBar?.RecalcLayout();
        }

        /// <summary>
        /// Shows the tab of the page (the tabs of the pages come first, in the order of the pages).
        /// </summary>
        public void SelectTabPage(StiPage page)
        {
            var index = Report?.Pages.IndexOf(page) ?? -1;
            if (index != -1 && TabControl != null)
                TabControl.SelectedTabIndex = index;
        }

        /// <summary>
        /// Returns the large picture of a component type.
        /// </summary>
        public Image GetBigImageType(Type type, Type serviceType)
        {
            return GetBigToolBoxImageType(type, serviceType);
        }

        /// <summary>
        /// Sets the report that an open or a new report gives, once the form that asked for it
        /// has closed.
        /// </summary>
        public async Task SetReportAsync(StiReport report)
        {
            await Task.Yield();
            this.Report = report;
        }

        /// <summary>
        /// The services of the context menu (StiDesignerOptions.ContextMenu) that serve the
        /// component: those of its kind (or of every kind) on its kind of page, in their order.
        /// </summary>
        public IEnumerable<StiService> GetComponentsContextServices(StiComponent component)
        {
            var page = component?.Page;
            var pageType = page == null ? StiPageType.Page
                : page.IsDashboard ? StiPageType.Dashboard
                : page.IsForm ? StiPageType.Form
                : page.IsScreen ? StiPageType.Screen
                : StiPageType.Page;

            return StiDesignerOptions.ContextMenu
                .Where(service => service.ServiceEnabled && (service.PageType & pageType) != 0)
                .Where(service => service.GetInterfaceType() == null || service.GetInterfaceType().IsInstanceOfType(component))
                .OrderBy(service => service.Position)
                .Cast<StiService>();
        }

        /// <summary>
        /// Applies the current style (the one the style tool picked up) to the component.
        /// </summary>
        public void SetStyleToComponent(StiComponent component)
        {
            if (component == null) return;

            CurrentStyle?.SetStyleToComponent(component);
        }

        /// <summary>
        /// Shows the value in the caption of the properties panel (null gives the panel its own name back).
        /// </summary>
        public void SetDisplayValue(string value)
        {
            StiPropertiesPanelService.SetDisplayValue(this, value);
        }

        /// <summary>
        /// Opens the properties panel on the object.
        /// </summary>
        public void ActivatePanel(object selectedObject)
        {
            StiPropertiesPanelHelper.ActivatePanel(this, selectedObject);
        }

        /// <summary>
        /// Stops the properties panel following the selection until UnlockRefreshing.
        /// </summary>
        public void LockRefreshing()
        {
            StiPropertiesPanelService.LockRefreshing(this);
        }

        public void UnlockRefreshing()
        {
            StiPropertiesPanelService.UnlockRefreshing(this);
        }
        #endregion
    }
}
