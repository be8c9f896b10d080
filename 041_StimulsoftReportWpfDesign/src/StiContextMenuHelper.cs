/*
 * Builds and opens the designer's right-click menu for the current selection. Items come from two
 * sources. First come the context services returned for the first selected component, grouped by
 * category with separators between groups. Then comes a checkable item for each boolean property
 * marked with StiShowInContextMenuAttribute that every selected component exposes. Clicking a
 * property item records an undo step, writes the toggled value to each component selected at click
 * time, and notifies the designer. If any selected component fails the restriction check, every
 * menu item is disabled.
 */
#pragma warning disable 1591

namespace Stimulsoft.Report.WpfDesign
{
	using Stimulsoft.Base;
	using Stimulsoft.Base.Localization;
	using Stimulsoft.Report;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.Components.TextFormats;
	using Stimulsoft.Report.Dictionary;
	using Stimulsoft.Report.Dashboard;
	using Stimulsoft.Report.Export;
	using Stimulsoft.Report.Design;
	using Stimulsoft.Report.Events;
	using Stimulsoft.Report.Engine;
	using Stimulsoft.Report.Units;
	using Stimulsoft.Report.Chart;
	using Stimulsoft.Report.CrossTab;
	using Stimulsoft.Report.Styles;
	using Stimulsoft.Report.Painters;
	using Stimulsoft.Report.Data;
	using Stimulsoft.Report.Maps;
	using Stimulsoft.Report.Gauge;
	using Stimulsoft.Report.Dialogs;
	using Stimulsoft.Report.Components.ShapeTypes;
	using Stimulsoft.Report.Components.TextFormats;
	using Stimulsoft.Report.Design.Tools;

    using System;
	using System.Data;
	using System.Reflection;
	using System.Collections;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Forms.Integration;
	using System.Windows.Markup;
	using System.Collections.Generic;
	using System.Linq;
	using System.Security.Cryptography.X509Certificates;
	using System.Drawing.Design;
	
	using Stimulsoft.Editor;
	using Stimulsoft.Report.Design.Tools;
	using Stimulsoft.Report.Dictionary;
	using Stimulsoft.Report.Check;
	using Stimulsoft.Report.Engine;
	using Stimulsoft.Report.Wpf;
	using Stimulsoft.Report.WpfDesign;
	using Stimulsoft.Report.Helpers;
	using Stimulsoft.Report.Design;
	using Stimulsoft.Editor.Wpf;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.Styles;
	using Stimulsoft.Base;
	using Stimulsoft.Base.Design;
	using Stimulsoft.Base.Drawing;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using Newtonsoft.Json.Linq;
	using Newtonsoft.Json.Utilities;
	using Stimulsoft.Base.Services;
	using Stimulsoft.Controls.Wpf.ControlsV3;

    public class StiContextMenuHelper
    {
        public static void ShowContextMenu(StiWpfDesignerControl designer)
        {
            var selection = designer.GetSelected();

            // Becomes false as soon as one selected component is restricted. It is used at the end
            // to disable items, not to skip building them.
            bool IsAllowChange = true;
            foreach (StiComponent comp in selection)
            {
                if (!StiRestrictionsHelper.IsAllowChange(comp))
                {
                    IsAllowChange = false;
                    break;
                }
            }

            #region Event Menu Items

            #region Get Services
            // Services are looked up for the first selected component only. With no services the
            // method returns without showing any menu, so the property items are not shown either.
            StiServiceContainer list = designer.GetComponentsContextServices(selection[0]);
            if (list.Count <= 0) return;

            StiService[] services = list.ToArray();
            #endregion

            #region Get GroupCategories

            // The hashtable removes duplicate categories, while categoryList keeps them in order
            // of first appearance, which sets the group order in the menu.
            Hashtable hashtable = new Hashtable();
            Stimulsoft.Controls.StiStringCollection categoryList = new Stimulsoft.Controls.StiStringCollection();
            foreach (StiWpfCTService service in services)
            {
                if (hashtable[service.GroupCategory] == null)
                {
                    hashtable.Add(service.GroupCategory, service.GroupCategory);
                    categoryList.Add(service.GroupCategory);
                }
            }
            #endregion

            #region Create context menu
            StiContextMenu menu = new StiContextMenu();

            int categoryIndex = 0;
            foreach (string category in categoryList)
            {
                bool first = true;

                foreach (StiWpfCTService service in services)
                {
                    if (category != service.GroupCategory) continue;

                    var menuItem = service.CreateMenuItem(designer);

                    if (menuItem != null)
                    {
                        // A separator goes before the first item actually created in every
                        // category after the first, so services that return null add nothing. For
                        // services in categories A, A, B the menu reads A1, A2, separator, B1.
                        if (first && categoryIndex != 0)
                        {
                            menu.Items.Add(new StiMenuItemSeparator());
                        }
                        menu.Items.Add(menuItem);
                        first = false;
                    }
                }
                categoryIndex++;
            }
            #endregion

            #endregion
            #region Boolean Properties Menu Items

            // Ends up holding the property names common to all selected components, each mapped to
            // a bool used as the item's initial check state.
            Hashtable indeterminatePropertiesList = new Hashtable();

            int valueIndex = 0;
            foreach (StiComponent component in selection)
            {
                System.Reflection.PropertyInfo[] properties = component.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);

                Hashtable values = new Hashtable();

                foreach (System.Reflection.PropertyInfo property in properties)
                {
                    var attrs = property.GetCustomAttributes(typeof(StiShowInContextMenuAttribute), false) as StiShowInContextMenuAttribute[];
                    if (attrs != null && attrs.Length > 0)
                    {
                        var engineAttrs = property.GetCustomAttributes(typeof(StiEngineAttribute), true) as StiEngineAttribute[];
                        // A property is offered when it has no StiEngineAttribute, or when its
                        // first such attribute matches the report's engine version or is marked
                        // for all versions.
                        if (engineAttrs == null || engineAttrs.Length == 0 || engineAttrs[0].Version == designer.Report.EngineVersion || engineAttrs[0].Version == StiEngineVersion.All)
                        {
                            // The value is cast to bool, so marked properties are read as
                            // booleans.
                            values[property.Name] = (bool)property.GetValue(component, new object[0]);
                        }
                    }
                }

                // The first component seeds the table and later ones narrow it.
                if (valueIndex == 0)
                {
                    indeterminatePropertiesList = values;
                }

                else
                {
                    // Keeps only keys present in both tables and carries over the value already
                    // stored, so the check state comes from the first component. With {P: true, Q:
                    // false} followed by {P: false}, the result is {P: true}.
                    Hashtable t = new Hashtable();
                    foreach (string key in indeterminatePropertiesList.Keys)
                    {
                        if (indeterminatePropertiesList[key] != null && values[key] != null)
                        {
                            if (indeterminatePropertiesList[key] != null)
                                t[key] = indeterminatePropertiesList[key];
                            else if (values[key] != null)
                                t[key] = values[key];
                        }
                    }
                    indeterminatePropertiesList = t;
                }

                valueIndex++;
            }

            object[] propArray = new object[indeterminatePropertiesList.Keys.Count];
            indeterminatePropertiesList.Keys.CopyTo(propArray, 0);
            // Items are ordered by property name, not by the localized header.
            Array.Sort(propArray);

            int propIndex = 0;
            foreach (string propName in propArray)
            {
                #region MenuItem
                var menuItem = new StiMenuItem();
                // If StiLocalization.Get throws for a name, the raw property name is used as the
                // header.
                try
                {
                    menuItem.Header = StiLocalization.Get("PropertyMain", propName);
                }
                catch
                {
                    menuItem.Header = propName;
                }
                menuItem.IsChecked = (bool)indeterminatePropertiesList[propName];
                // Keeps the menu open so several properties can be toggled in one visit.
                menuItem.StaysOpenOnClick = true;

                menuItem.Click += new RoutedEventHandler((sender, e) =>
                {
                    // The selection is read again when the item is clicked rather than taken from
                    // the enclosing method.
                    var selected = designer.GetSelected();

                    var parent = sender as StiMenuItem;
                    parent.IsChecked = !parent.IsChecked;

                    // The undo step is saved before any property changes, under the item's header
                    // text.
                    designer.UndoRedoSave(menuItem.Header as string, true);

                    foreach (StiComponent _comp in selected)
                    {
                        try
                        {
                            // The property name comes from Tag, which is set below; the lambda
                            // runs only on click, so Tag is assigned by then. A component that
                            // lacks the property, or whose setter throws, is skipped silently.
                            PropertyInfo prop = _comp.GetType().GetProperty(menuItem.Tag as string, BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
                            prop.SetValue(_comp, parent.IsChecked);
                        }
                        catch
                        {
                        }
                    }

                    // Called once after all components are updated, so the designer refreshes for
                    // the whole batch.
                    designer.InvokeSelectedObjectsChanged();
                });
                menuItem.Tag = propName;
                #endregion

                // One separator divides the service items from the property items.
                if (propIndex == 0) menu.Items.Add(new StiMenuItemSeparator());
                menu.Items.Add(menuItem);

                propIndex++;
            }

            if (!IsAllowChange)
            {
                // Only StiMenuItem entries are disabled; separators are left as they are.
                foreach (var obj in menu.Items)
                {
                    var item = obj as StiMenuItem;
                    if (item != null)
                        item.IsEnabled = false;
                }
            }

            #endregion

            // The theme is applied before the menu is placed on the designer and opened.
            Stimulsoft.Controls.Wpf.ControlsV3.StiWpfV3ThemeHelper.InitTheme(menu);

            menu.PlacementTarget = designer;
            menu.IsOpen = true;
        }
    }
}
