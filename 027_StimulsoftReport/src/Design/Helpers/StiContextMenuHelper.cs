/*
 * Fills the designer's context menu for the current selection. Service items come first, taken
 * from the context services of the first selected component and grouped by category in first-seen
 * order. After them come check items, sorted by name, for the boolean properties marked for the
 * context menu that all selected components share. Clicking a check item writes its state back to
 * every selected component through reflection. A single component whose Enabled is set by an
 * expression gets an item that opens the expression editor instead. Every item is disabled when
 * any selected component may not be changed.
 */
using System;
using System.Collections;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.ContextTools;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.PropertyGrid;
using System.ComponentModel;
using System.Reflection;

namespace Stimulsoft.Report.Design.Helpers
{
    internal static class StiContextMenuHelper
    {
        /// <summary>
        /// When Enabled is driven by an expression, toggling its plain value is not offered.
        /// </summary>
        private const string EnabledPropertyName = "Enabled";

        internal static void CreateContextMenu(StiDesignerControl designerControl)
        {
            StiComponentsCollection components = designerControl.GetSelected();

            // One restricted component is enough to disable the whole menu at the end.
            bool allowChange = true;
            foreach (StiComponent comp in components)
            {
                if (!StiRestrictionsHelper.IsAllowChange(comp))
                {
                    allowChange = false;
                    break;
                }
            }

            // Only the first selected component decides which services appear, so the selection
            // must be non-empty. When there are no services, the menu is left as it was.
            StiService[] contextServices = designerControl.GetComponentsContextServices(components[0]).ToArray();
            if (contextServices.Length == 0) return;

            // The hashtable drops duplicate categories, while names keeps the order in which
            // categories first appear.
            Hashtable servicesGroupCategory = new Hashtable();
            StiStringCollection names = new StiStringCollection();
            foreach (StiCTService service in contextServices)
            {
                if (servicesGroupCategory[service.GroupCategory] == null)
                {
                    servicesGroupCategory.Add(service.GroupCategory, service.GroupCategory);
                    names.Add(service.GroupCategory);
                }
            }

            designerControl.cmDesigner.SubItems.Clear();
            foreach (string name in names)
            {
                bool firstTime = true;
                foreach (StiCTService service in contextServices)
                {
                    if (name != service.GroupCategory) continue;
                    service.CreateMenuItem(designerControl);
                    // This relies on CreateMenuItem appending its item to cmDesigner.SubItems, so
                    // the last item is the one just added. Only the first item of each category
                    // starts a new group.
                    designerControl.cmDesigner.SubItems[designerControl.cmDesigner.SubItems.Count - 1].BeginGroup = firstTime;
                    firstTime = false;
                }
            }

            var hashtable = new Hashtable();
            var isFirst = true;
            foreach (StiComponent component in components)
            {
                // For each component, collect the values of its properties that carry
                // StiShowInContextMenu, belong to this report's engine version (or to all
                // versions, or have no engine attribute) and are not hidden by Browsable(false).
                var properties = StiPropertiesGetter.GetPropertiesFromComponent(component, null,
                    System.Windows.Forms.PropertySort.Alphabetical, StiGuiMode.Gui);

                var hashtableProperties = new Hashtable();
                foreach (PropertyDescriptor descriptor in properties)
                {
                    try
                    {
                        var propInfo = descriptor.ComponentType.GetProperty(descriptor.Name, descriptor.PropertyType);

                        var attrShowInContextMenu =
                            propInfo.GetCustomAttributes(typeof(StiShowInContextMenuAttribute), false) as
                                StiShowInContextMenuAttribute[];
                        if (attrShowInContextMenu != null && attrShowInContextMenu.Length > 0)
                        {
                            var attrEngine = propInfo.GetCustomAttributes(typeof(StiEngineAttribute), true) as StiEngineAttribute[];
                            if (attrEngine == null || attrEngine.Length == 0 ||
                                attrEngine[0].Version == designerControl.Report.EngineVersion ||
                                attrEngine[0].Version == StiEngineVersion.All)
                            {
                                var attrBrowsable = propInfo.GetCustomAttributes(typeof(BrowsableAttribute), true) 
                                    as BrowsableAttribute[];
                                if (attrBrowsable == null || attrBrowsable.Length == 0 || attrBrowsable[0].Browsable)
                                {
                                    // A property that is missing or not boolean makes this throw,
                                    // and the empty catch drops just that property.
                                    hashtableProperties[propInfo.Name] = (bool)propInfo.GetValue(component);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // The first component's set is taken as is; the sets of later components are
                // intersected with it.
                if (isFirst)
                {
                    hashtable = hashtableProperties;
                }
                else
                {
                    // Only names present in both the accumulated set and this component are kept,
                    // with the value from the accumulated set. For example, {CanGrow: true,
                    // Enabled: false} with {Enabled: true} gives {Enabled: false}, so the check
                    // mark shows the first component's value.
                    var newHashtable = new Hashtable();
                    foreach (string propertyName in hashtable.Keys)
                    {
                        if (hashtable[propertyName] != null && hashtableProperties[propertyName] != null)
                        {
                            if (hashtable[propertyName] != null)
                                newHashtable[propertyName] = hashtable[propertyName];
                            else if (hashtableProperties[propertyName] != null)
                                newHashtable[propertyName] = hashtableProperties[propertyName];
                        }
                    }

                    hashtable = newHashtable;
                }

                isFirst = false;
            }

            var hashTableKeys = new object[hashtable.Keys.Count];
            hashtable.Keys.CopyTo(hashTableKeys, 0);
            // Sorting makes the property items appear alphabetically, whatever the hashtable
            // order.
            Array.Sort(hashTableKeys);

            var first = true;
            foreach (string name in hashTableKeys)
            {
                var hashTableKey = name;

                // When several components all have an Enabled expression, no Enabled item is shown
                // at all.
                var isAvailableToSetEnabledWithMultipleSelect = name == EnabledPropertyName && components.Count > 1 &&
                    components.Cast<StiComponent>().All(component => component.IsExpressionSpecified(EnabledPropertyName));

                if (isAvailableToSetEnabledWithMultipleSelect)
                    continue;

                var isAvailableToSetEnabled =
                    name == EnabledPropertyName && components.Count == 1 && components[0].IsExpressionSpecified(EnabledPropertyName);

                var item = new StiButtonItemX();

                // For a single component with an Enabled expression, the item opens the editor,
                // does not toggle, and closes the menu on click.
                if (isAvailableToSetEnabled)
                {
                    try
                    {
                        item.Text = Loc.GetMain(name) + " (" + Loc.GetMain("Expression") + ") ...";
                    }
                    catch
                    {
                        // If localization throws, the raw property name is shown.
                        item.Text = name + " (Expression) ...";
                    }

                    item.Checked = false;
                    item.Click += (s, e) => { ContextMenuForSingleEnabledExpression_Click(item, designerControl); };
                    item.AutoCheckOnClick = false;
                    item.AutoCollapseOnClick = true;
                }
                else
                {
                    try
                    {
                        item.Text = Loc.GetMain(name);
                    }
                    catch
                    {
                        item.Text = hashTableKey;
                    }

                    // Otherwise the item is checkable, starts with the shared value, and keeps the
                    // menu open so several properties can be toggled.
                    item.Checked = (bool)hashtable[hashTableKey];
                    item.Click += (s, e) => { MenuItemShowInContextMenu_Click(item, designerControl); };
                    item.AutoCheckOnClick = true;
                    item.AutoCollapseOnClick = false;
                }

                item.Tag = hashTableKey;
                // The first property item starts a group, which separates properties from the
                // service items above.
                item.BeginGroup = first;
                designerControl.cmDesigner.SubItems.Add(item);

                first = false;
            }

            if (!allowChange)
            {
                // This disables the service items as well as the property items.
                foreach (StiButtonItemX button in designerControl.cmDesigner.SubItems)
                {
                    button.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Handles the Enabled expression item. It checks again that exactly one component is
        /// selected and still has an Enabled expression, since the selection is read at click time.
        /// </summary>
        private static void ContextMenuForSingleEnabledExpression_Click(ButtonItem button,
            StiDesignerControl designer)
        {
            var components = designer.GetSelected();
            if (components.Count != 1)
                return;

            var component = components[0];

            if (!component.IsExpressionSpecified(EnabledPropertyName))
                return;

            var report = component.Report;
            string text = component.GetExpressionValue(EnabledPropertyName);
            var result = text;

            // Cancelling the editor or leaving the text unchanged returns before an undo point is
            // saved, so no empty undo step is recorded.
            if (!StiTextEditor.EditExpression(report, ref result))
                return;

            if (text == result)
                return;

            // Undo state is saved before the expression is replaced, so the edit can be reverted.
            designer.UndoRedoSave(button.Text, true);
            component.SetExpression(EnabledPropertyName, result);
            StiAppParser.ProcessExpressions(component, false);

            designer.InvokeSelectedObjectsChanged();
            designer.Refresh();
        }

        /// <summary>
        /// Handles the property check items: writes the item's Checked state to the property named
        /// by its Tag on each selected component.
        /// </summary>
        private static void MenuItemShowInContextMenu_Click(ButtonItem button, StiDesignerControl designer)
        {
            var components = designer.GetSelected();

            // One undo point is saved for the whole batch, before any component changes.
            designer.UndoRedoSave(button.Text, true);
            foreach (StiComponent component in components)
            {
                // A failure on one component is swallowed, so the remaining components are still
                // updated.
                try
                {
                    var tag = button.Tag as string;
                    // Components whose Enabled comes from an expression keep it; their plain value
                    // is not touched.
                    if (tag == EnabledPropertyName && component.IsExpressionSpecified(EnabledPropertyName))
                        continue;

                    var propInfo = component.GetType().GetProperty(tag,
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);

                    propInfo.SetValue(component, button.Checked);

                    if (designer.Report.GetCurrentPage().IsDashboard)
                        designer.Builder.Redraw();
                }
                catch
                {
                }
            }

            designer.InvokeSelectedObjectsChanged();
        }
    }
}
