/*
 * Builds and opens the cloud context menu for the designer's current selection. The services for
 * the first selected component are split by AllowTopPanel into top-panel buttons and menu items,
 * each grouped by GroupCategory with a separator between groups. Boolean properties marked with
 * StiShowInContextMenuAttribute that all selected components share are then added as check items.
 * The designer is kept in a static field because Item_Click runs after ShowContextMenu returns;
 * that handler toggles a property on the whole selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using System.Windows.Controls;
using System.Windows;

using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    internal static class StiCloudContextMenuHelper
    {
        /// <summary>
        /// Last designer passed to ShowContextMenu; Item_Click acts on whichever designer opened
        /// the most recent menu.
        /// </summary>
        private static StiDesignerControl designerControl;

        public static void ShowContextMenu(StiDesignerControl designer)
        {
            designerControl = designer;
            var comps = designer.GetSelected();

            // Editing is blocked if any selected component lacks AllowChange, unless the global
            // IgnoreAllowChange option is on; allowEdit then disables the buttons and items built
            // below.
            bool ignoreOnlyEdit = StiOptions.Designer.Restrictions.IgnoreAllowChange;
            bool allowEdit = true;
            foreach (StiComponent comp in comps)
            {
                if (((comp.Restrictions & StiRestrictions.AllowChange) == 0) && (!ignoreOnlyEdit))
                {
                    allowEdit = false;
                    break;
                }
            }

            // Services are looked up for the first selected component only, so the selection must
            // not be empty. With no services, no menu is shown at all.
            List<StiCloudCTService> contextServices = designer.GetComponentsContextServices(comps[0]);
            if (contextServices.Count == 0)
                return;

            // Services are sorted into buckets by GroupCategory, so each category is drawn as one
            // block, set apart from the next.
            var contextMenuControlsDic = new Dictionary<StiCTServiceID, List<StiCloudCTService>>();
            var topPanelItemsDic = new Dictionary<StiCTServiceID, List<StiCloudCTService>>();

            var contextMenu = new CloudContextMenu();

            foreach (var service in contextServices)
            {
                //Control procession
                if (service.AllowTopPanel)
                {
                    List<StiCloudCTService> controls;
                    if (topPanelItemsDic.ContainsKey(service.GroupCategory))
                        controls = topPanelItemsDic[service.GroupCategory];
                    else
                    {
                        controls = new List<StiCloudCTService>();
                        topPanelItemsDic.Add(service.GroupCategory, controls);
                    }
                    controls.Add(service);
                }
                else
                {
                    List<StiCloudCTService> controls;
                    if (contextMenuControlsDic.ContainsKey(service.GroupCategory))
                        controls = contextMenuControlsDic[service.GroupCategory];
                    else
                    {
                        controls = new List<StiCloudCTService>();
                        contextMenuControlsDic.Add(service.GroupCategory, controls);
                    }
                    controls.Add(service);
                }
            }

            //Creating top buttons
            if (topPanelItemsDic.Count > 0)
            {
                var topPanelWrapPanel = new WrapPanel();
                contextMenu.TopContent = topPanelWrapPanel;

                foreach (var category in topPanelItemsDic.Keys)
                {
                    var itemsList = topPanelItemsDic[category];

                    bool isFirstElement = true;
                    foreach (var service in itemsList)
                    {
                        var button = service.CreateTopMenuButton(designer);
                        if (button != null)
                        {
                            // Button click handlers read the menu back from Tag to close it.
                            button.Tag = contextMenu;

                            // A separator goes before the first produced button of each category
                            // unless the panel is still empty; a category whose services all
                            // return null adds no separator.
                            if (isFirstElement && topPanelWrapPanel.Children.Count > 0)
                            {
                                topPanelWrapPanel.Children.Add(new RibbonGroupSeparator
                                {
                                    Height = 22,
                                    Width = 1,
                                    Margin = new Thickness(2, 0, 2, 0)
                                });
                            }
                            // allowEdit can only turn a button off; a button the service already
                            // disabled stays disabled even when editing is allowed.
                            if (button.IsEnabled)
                                button.IsEnabled = allowEdit;

                            topPanelWrapPanel.Children.Add(button);

                            isFirstElement = false;
                        }
                    }
                }

                topPanelItemsDic.Clear();
            }
            topPanelItemsDic = null;

            //Creating menu items
            foreach (var category in contextMenuControlsDic.Keys)
            {
                var itemsList = contextMenuControlsDic[category];

                bool isFirstElement = true;
                foreach (var service in itemsList)
                {
                    var item = service.CreateMenuItem(designer);
                    if (item != null)
                    {
                        // Uses the same separator and enable rules as the top panel, applied to
                        // menu items.
                        if (isFirstElement && contextMenu.Items.Count > 0)
                            contextMenu.Items.Add(new StiMenuItemSeparator());

                        if (item.IsEnabled)
                            item.IsEnabled = allowEdit;

                        contextMenu.Items.Add(item);

                        isFirstElement = false;
                    }
                }
            }

            contextMenuControlsDic.Clear();
            contextMenuControlsDic = null;

            #region Standard menu items
            //COPIES PROPERTIES AND EDITS
            Hashtable properties = new Hashtable();
            int index = 0;
            foreach (StiComponent comp in comps)
            {
                // For each component, reads every public instance property that has
                // StiShowInContextMenuAttribute and whose StiEngineAttribute, if present, names
                // the report's engine version or All. Each value is cast to bool, so marked
                // properties must be boolean.
                PropertyInfo[] props = comp.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);

                Hashtable localProperties = new Hashtable();
                foreach (PropertyInfo propinfo in props)
                {
                    StiShowInContextMenuAttribute[] atts = propinfo.GetCustomAttributes(typeof(StiShowInContextMenuAttribute), false) as StiShowInContextMenuAttribute[];
                    if (atts != null && atts.Length != 0)
                    {
                        StiEngineAttribute[] engineAtts = propinfo.GetCustomAttributes(typeof(StiEngineAttribute), true) as StiEngineAttribute[];
                        if (engineAtts == null || engineAtts.Length == 0 || engineAtts[0].Version == designer.Report.EngineVersion || engineAtts[0].Version == StiEngineVersion.All)
                            localProperties[propinfo.Name] = (bool)propinfo.GetValue(comp, null);
                    }
                }

                // The first component fills the table, and each later one narrows it to the keys
                // both have, keeping the value already stored. Example: A gives {P=true, Q=true}
                // and B gives {Q=false}; the result is {Q=true}, so the check mark shows the first
                // component's state.
                if (index == 0)
                    properties = localProperties;

                else
                {
                    var temp = new Hashtable();
                    foreach (string key in properties.Keys)
                    {
                        if (properties[key] != null && localProperties[key] != null)
                        {
                            if (properties[key] != null)
                                temp[key] = properties[key];

                            else if (localProperties[key] != null)
                                temp[key] = localProperties[key];
                        }
                    }

                    properties = temp;
                }

                index++;
            }

            object[] keys = new object[properties.Keys.Count];
            properties.Keys.CopyTo(keys, 0);
            // Sorting the names fixes the order of the property items, since the key order of a
            // Hashtable is not defined.
            Array.Sort(keys);

            int cnt = 0;
            foreach (string key in keys)
            {
                // Uses the raw property name as the header when no localized text exists.
                string text = StiLocalization.Get("PropertyMain", key, false);
                if (text == null)
                    text = key;

                StiMenuItem menuItem = new StiMenuItem();
                menuItem.Header = text;
                menuItem.IsChecked = (bool)properties[key];
                // Keeps the menu open, so several properties can be toggled in one visit; Tag
                // holds the property name that Item_Click sets.
                menuItem.StaysOpenOnClick = true;
                menuItem.IsEnabled = allowEdit;
                menuItem.Tag = key;

                menuItem.Click += Item_Click;

                // One separator divides the property items from the service items above them.
                if (cnt == 0 && contextMenu.Items.Count > 0)
                    contextMenu.Items.Add(new StiMenuItemSeparator());

                contextMenu.Items.Add(menuItem);

                cnt++;
            }
            #endregion

            StiWpfV2ThemeHelper.InitTheme(contextMenu);
            contextMenu.PlacementTarget = designer;
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Toggles the boolean property of the selected components
        /// </summary>
        private static void Item_Click(object sender, RoutedEventArgs e)
        {
            var button = (StiMenuItem)sender;
            // The selection is read again at click time, so the change applies to the current
            // selection, not the one the menu was built for.
            var comps = designerControl.GetSelected();

            var menuItem = (StiMenuItem)sender;
            // The check state is flipped first, and that new state is written to every selected
            // component.
            menuItem.IsChecked = !menuItem.IsChecked;
            // One undo step, named after the menu text, covers the change to the whole selection.
            designerControl.UndoRedoSave(button.Header as string, true);
            foreach (StiComponent comp in comps)
            {
                //get and modify property
                try
                {
                    // If a component has no property with that name, the PropertyInfo is null; the
                    // exception from SetValue is caught and that component stays unchanged.
                    PropertyInfo prop = comp.GetType().GetProperty((string)((StiMenuItem)sender).Tag, BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
                    prop.SetValue(comp, ((StiMenuItem)sender).IsChecked, null);
                }
                catch { }
            }

            // Raises the designer's selection-changed notification once every component has been
            // updated.
            designerControl.InvokeSelectedObjectsChanged();
        }
    }
}
