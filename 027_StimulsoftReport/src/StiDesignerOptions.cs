/*
 * Lazily builds and caches static lists of designer service objects: context-menu commands,
 * designer configuration, main menu, panels, report templates, ribbon, toolbars, tools, undo/redo
 * and wizards. Every getter takes the one shared lockObject, fills its backing field on first
 * access, and returns that same list instance on every later call. The context menu, toolbar and
 * tool lists are sorted by each service's Position, while the other lists keep the order in which
 * their items are added. Because the cached list itself is handed out, a caller that adds or
 * removes services changes what every later caller of that property sees.
 */
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.ContextTools;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.Toolbars;
using Stimulsoft.Report.Design.Tools;
using Stimulsoft.Report.Design.Wizards;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report
{
    public sealed class StiDesignerOptions
    {
        #region Properties
        /// <summary>
        /// Context-menu services in ascending Position order. OrderBy is a stable sort, so services
        /// with the same Position stay in the order written below, and ToList stores the sorted
        /// copy as the cached list.
        /// </summary>
        public static List<StiCTService> ContextMenu
        {
            get
            {
                // The null check sits inside the lock, so two threads reading this property for
                // the first time cannot both build a list: the second waits and then finds the
                // field already set. The same lock guards all ten properties, so a first call here
                // briefly blocks first calls to the others.
                lock (lockObject)
                {
                    if (contextMenu == null)
                    {
                        contextMenu = new List<StiCTService>
                        {
                            new StiAlignCTService(),
                            new StiClearContentCTService(),
                            new StiDesignComponentCTService(),

                            new StiObjectCopyCTService(),
                            new StiObjectCutCTService(),
                            new StiObjectDeleteCTService(),
                            new StiObjectPasteCTService(),
                            new StiObjectSelectAllCTService(),

                            new StiPropertiesCTService(),
                            new StiTableCTService(),
                            new StiOrderCTService(),
                            new StiToolsCTService(),
                            new StiSizeCTService(),
                            new StiTextFormatCTService(),
                            new StiInteractionCTService(),
                            new StiTitleElementCTService()
                        }.OrderBy(c => c.Position).ToList();
                    }
                    // The cached list is returned as is, not copied.
                    return contextMenu;
                }
            }
        }

        /// <summary>
        /// Holds a single StiDesignerConfigService and uses the same lock-then-create pattern as
        /// the other properties.
        /// </summary>
        public static List<StiDesignerConfigService> DesignerConfig
        {
            get
            {
                lock (lockObject)
                {
                    if (designerConfig == null)
                    {
                        designerConfig = new List<StiDesignerConfigService>();
                        designerConfig.Add(new StiDesignerConfigService());
                    }
                    return designerConfig;
                }
            }
        }

        public static List<StiMainMenuService> MainMenu
        {
            get
            {
                lock (lockObject)
                {
                    if (mainMenu == null)
                    {
                        mainMenu = new List<StiMainMenuService>();
                        mainMenu.Add(new StiMainMenuService());
                    }
                    return mainMenu;
                }
            }
        }

        /// <summary>
        /// Panels are not sorted. They stay in the order added: properties, then dictionary, then
        /// report tree.
        /// </summary>
        public static List<StiPanelService> Panels
        {
            get
            {
                lock (lockObject)
                {
                    if (panels == null)
                    {
                        panels = new List<StiPanelService>();
                        panels.Add(new StiPropertiesPanelService());
                        panels.Add(new StiDictionaryPanelService());
                        panels.Add(new StiReportTreePanelService());
                    }
                    return panels;
                }
            }
        }

        public static List<StiReportTemplatesService> ReportTemplates
        {
            get
            {
                lock (lockObject)
                {
                    if (reportTemplates == null)
                    {
                        reportTemplates = new List<StiReportTemplatesService>();
                        reportTemplates.Add(new StiReportTemplatesService());
                    }
                    return reportTemplates;
                }
            }
        }

        public static List<StiRibbonGuiService> RibbonGui
        {
            get
            {
                lock (lockObject)
                {
                    if (ribbonGui == null)
                    {
                        ribbonGui = new List<StiRibbonGuiService>();
                        ribbonGui.Add(new StiRibbonGuiService());
                    }
                    return ribbonGui;
                }
            }
        }

        /// <summary>
        /// Toolbar services, including the status bar and the ribbon toolbox, sorted by Position
        /// just like the context menu.
        /// </summary>
        public static List<StiToolbarService> Toolbars
        {
            get
            {
                lock (lockObject)
                {
                    if (toolbars == null)
                    {
                        toolbars = new List<StiToolbarService>
                        {
                            new StiBordersToolbarService(),
                            new StiDockStyleToolbarService(),
                            new StiFormattingToolbarService(),
                            new StiLayoutToolbarService(),
                            new StiStandardToolbarService(),
                            new StiStyleToolbarService(),
                            new StiTextFormatToolbarService(),
                            new StiToolboxToolbarService(),
                            new StiStatusBarService(),
                            new StiRibbonToolboxToolbarService(),
                        }.OrderBy(s => s.Position).ToList();
                    }
                    return toolbars;
                }
            }
        }

        /// <summary>
        /// The four tool services, also ordered by Position.
        /// </summary>
        public static List<StiToolService> Tools
        {
            get
            {
                lock (lockObject)
                {
                    if (tools == null)
                    {
                        tools = new List<StiToolService>
                        {
                            new StiCreateToolService(),
                            new StiSelectToolService(),
                            new StiStyleToolService(),
                            new StiTextEditorToolService()
                        }.OrderBy(s => s.Position).ToList();
                    }
                    return tools;
                }
            }
        }

        public static List<StiUndoRedoService> UndoRedo
        {
            get
            {
                lock (lockObject)
                {
                    if (undoRedo == null)
                    {
                        undoRedo = new List<StiUndoRedoService>();
                        undoRedo.Add(new StiUndoRedoService());
                    }
                    return undoRedo;
                }
            }
        }

        /// <summary>
        /// Wizards keep the order listed here. Unlike the menus and toolbars, they are not sorted
        /// by Position.
        /// </summary>
        public static List<StiWizardService> Wizards
        {
            get
            {
                lock (lockObject)
                {
                    if (wizards == null)
                    {
                        wizards = new List<StiWizardService>
                        {
                            new StiStandardWizardService(),
                            new StiMasterDetailWizardService(),
                            new StiLabelWizardService(),
                            new StiChartWizardService(),
                            new StiCrossTabWizardService()
                        };
                    }
                    return wizards;
                }
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// The single monitor shared by every property getter in this class.
        /// </summary>
        private static object lockObject = new object();
        #endregion

        /// <summary>
        /// Each backing field stays null until its property is first read. Nothing here resets it,
        /// so the first list built lasts for the rest of the process.
        /// </summary>
        private static List<StiCTService> contextMenu;
        private static List<StiDesignerConfigService> designerConfig;
        private static List<StiMainMenuService> mainMenu;
        private static List<StiPanelService> panels;
        private static List<StiReportTemplatesService> reportTemplates;
        private static List<StiRibbonGuiService> ribbonGui;
        private static List<StiToolbarService> toolbars;
        private static List<StiToolService> tools;
        private static List<StiUndoRedoService> undoRedo;
        private static List<StiWizardService> wizards;
    }
}
