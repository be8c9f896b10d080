/*
 * Builds the WPF designer's service lists (context menu, config, main menu, panels, report
 * templates, toolbars, tools, undo/redo, wizards) lazily and keeps them for the whole process.
 * Each static getter takes the one shared lock and creates its list only on the first read. Every
 * later read returns that same list instance. Callers get the live list, so any change they make
 * is seen by all later readers. The lock covers only the build and the return, not later use of
 * the list.
 */
#region Using

using System.Collections.Generic;
using System.Windows;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Report.WpfDesign.Wizards;
using System.Linq;

#endregion

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Has only static members, so the lists belong to the process rather than to any one designer.
    /// </summary>
    public sealed class StiWpfDesignerOptions
    {
        public static List<StiWpfCTService> ContextMenu
        {
            get
            {
                lock (lockObject)
                {
                    // The null test runs inside the lock, so two threads racing on the first read
                    // still build only one list.
                    if (contextMenu == null)
                    {
                        var services = new List<StiWpfCTService>
                        {
                            new StiWpfAlignCTService(),
                            new StiWpfClearContentCTService(),
                            new StiWpfDesignComponentCTService(),
                            new StiWpfInteractionCTService(),
                            new StiWpfObjectCopyCTService(),
                            new StiWpfObjectCutCTService(),
                            new StiWpfObjectDeleteCTService(),
                            new StiWpfObjectPasteCTService(),
                            new StiWpfObjectSelectAllCTService(),
                            new StiWpfPropertiesCTService(),
                            new StiWpfTableCTService(),
                            new StiWpfOrderCTService(),
                            new StiWpfSizeCTService(),
                            new StiWpfTextFormatCTService()
                        };

                        // OrderBy is a stable sort, so services with equal Position keep the order
                        // written above, and ToList fixes that order once.
                        contextMenu = services.OrderBy(c => c.Position).ToList();
                    }
                    return contextMenu;
                }
            }
        }
        /// <summary>
        /// One lock is shared by all nine getters, so first-time builds of different lists also
        /// wait on each other.
        /// </summary>
        private static object lockObject = new object();

        public static List<StiWpfDesignerConfigService> DesignerConfig
            {
            get
            {
                lock (lockObject)
                {
                    if (designerConfig == null)
                    {
                        // Holds a single default service.
                        designerConfig = new List<StiWpfDesignerConfigService>();
                        designerConfig.Add(new StiWpfDesignerConfigService());
                    }
                    return designerConfig;
                }
            }
        }
        public static List<StiWpfMainMenuService> MainMenu
        {
            get
            {
                lock (lockObject)
                {
                    if (mainMenu == null)
                    {
                        mainMenu = new List<StiWpfMainMenuService>();
                        mainMenu.Add(new StiWpfMainMenuService());
                    }
                    return mainMenu;
                }
            }
        }

        public static List<StiWpfPanelService> Panels
        {
            get
            {
                lock (lockObject)
                {
                    if (panels == null)
                    {
                        // These panels are not sorted, so they stay in insertion order:
                        // properties, dictionary, report tree.
                        panels = new List<StiWpfPanelService>();
                        panels.Add(new StiWpfPropertiesPanelService());
                        panels.Add(new StiWpfDictionaryPanelService());
                        panels.Add(new StiWpfReportTreePanelService());
                    }
                    return panels;
                }
            }
        }

        public static List<StiWpfReportTemplatesService> ReportTemplates
        {
            get
            {
                lock (lockObject)
                {
                    if (reportTemplates == null)
                    {
                        reportTemplates = new List<StiWpfReportTemplatesService>();
                        reportTemplates.Add(new StiWpfReportTemplatesService());
                    }
                    return reportTemplates;
                }
            }
        }
        public static List<StiWpfToolbarService> Toolbars
        {
            get
            {
                lock (lockObject)
                {
                    if (toolbars == null)
                    {
                        var services = new List<StiWpfToolbarService>
                        {
                            new StiWpfBordersToolbarService(),
                            new StiWpfFormattingToolbarService(),
                            new StiWpfLayoutToolbarService(),
                            new StiWpfStandardToolbarService(),
                            new StiWpfStyleToolbarService(),
                            new StiWpfToolboxToolbarService(),
							new StiWpfStatusBarService(),
                            new StiWpfZoomToolbarService()
                        };

                        // The status bar service is sorted together with the toolbars, and its
                        // place comes from its Position like theirs.
                        toolbars = services.OrderBy(s => s.Position).ToList();
                    }
                    return toolbars;
                }
            }
        }
        public static List<StiWpfToolService> Tools
        {
            get
            {
                lock (lockObject)
                {
                    if (tools == null)
                    {
                        var services = new List<StiWpfToolService>
                        {
                            new StiWpfCreateToolService(),
                            new StiWpfSelectToolService(),
                            new StiWpfStyleToolService()
                        };

                        // Three tool services, ordered by Position in the same way as the
                        // toolbars.
                        tools = services.OrderBy(s => s.Position).ToList();
                    }
                    return tools;
                }
            }
        }

        public static List<StiWpfUndoRedoService> UndoRedo
        {
            get
            {
                lock (lockObject)
                {
                    if (undoRedo == null)
                    {
                        // Holds a single default service.
                        undoRedo = new List<StiWpfUndoRedoService>();
                        undoRedo.Add(new StiWpfUndoRedoService());
                    }
                    return undoRedo;
                }
            }
        }
        public static List<StiWpfWizardService> Wizards
        {
            get
            {
                lock (lockObject)
                {
                    if (wizards == null)
                    {
                        // The list is created before the settings check, so the field is non-null
                        // from here on and the check never runs again.
                        wizards = new List<StiWpfWizardService>();

                        // The defaults are added only if no wizards were configured at first read.
                        // Configured wizards leave this list empty for good, and wizards
                        // configured after the first read never change it.
                        if (StiWizardSettings.CurrentWizards == null || StiWizardSettings.CurrentWizards.Count == 0)
                        {
                            wizards.Add(new StiWpfStandardWizardService());
                            wizards.Add(new StiWpfMasterDetailWizardService());
                            wizards.Add(new StiWpfLabelWizardService());
                            wizards.Add(new StiWpfChartWizardService());
                            wizards.Add(new StiWpfCrossTabWizardService());
                        }
                    }
                    return wizards;
                }
            }
        }
        /// <summary>
        /// Each field stays null until its property is first read. There are no setters, so only
        /// the getters assign these fields.
        /// </summary>
        private static List<StiWpfCTService> contextMenu;
        private static List<StiWpfDesignerConfigService> designerConfig;
        private static List<StiWpfMainMenuService> mainMenu;
        private static List<StiWpfPanelService> panels;
        private static List<StiWpfReportTemplatesService> reportTemplates;
        private static List<StiWpfToolbarService> toolbars;
        private static List<StiWpfToolService> tools;
        private static List<StiWpfUndoRedoService> undoRedo;
        private static List<StiWpfWizardService> wizards;
    }
}
