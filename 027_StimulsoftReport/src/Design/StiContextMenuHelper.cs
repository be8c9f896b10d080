/*
 * Rebuilds the designer's context menu for the current selection. It first adds items from the
 * first component's context-tool services, grouped by category with a separator at the start of
 * each group. It then adds a check item for each boolean property marked StiShowInContextMenu that
 * every selected component has, sorted by name. Clicking a check item writes its state to all
 * selected components under one undo step. A single Enabled property driven by an expression gets
 * an item that opens the expression editor instead. If any selected component may not be changed,
 * every item ends up disabled.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Design.ContextTools;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Ribbon;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Viewer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    internal static class StiContextMenuHelper
    {
        #region Fields
        /// <summary>
        /// Enabled gets special handling whenever a component sets it through an application
        /// expression.
        /// </summary>
        private const string EnabledPropertyName = "Enabled";
        #endregion

        #region Methods
        /// <summary>
        /// Assumes at least one component is selected, because services are read from
        /// components[0].
        /// </summary>
        internal static void CreateContextMenu(StiDesignerControl designerControl)
        {
            StiComponentsCollection components = designerControl.GetSelected();

            // One restricted component is enough to disable the whole menu; this is applied after
            // all items are built.
            bool designerEnabled = true;
            foreach (StiComponent component in components)
            {
                if (!StiRestrictionsHelper.IsAllowChange(component))
                {
                    designerEnabled = false;
                    break;
                }
            }

            // Services come from the first selected component only.
            StiService[] services = (designerControl.GetComponentsContextServices(components[0])).ToArray();

            if (services.Length == 0) return;

            //CreateItem groupCategories
            Hashtable groupCategories = new Hashtable();
            // The Hashtable only removes duplicates, while names keeps categories in first-seen
            // order: categories A, B, A give the groups A then B.
            StiStringCollection names = new StiStringCollection();
            foreach (StiCTService service in services)
            {
                if (groupCategories[service.GroupCategory] == null)
                {
                    groupCategories.Add(service.GroupCategory, service.GroupCategory);
                    names.Add(service.GroupCategory);
                }
            }

            designerControl.cmDesigner.SubItems.Clear();

            foreach (string name in names)
            {
                bool begin = true;
                foreach (StiCTService service in services)
                {
                    if (name == service.GroupCategory)
                    {
                        // This relies on CreateMenuItem appending the item it creates, so the last
                        // sub-item is that item; only the first item of each category gets
                        // BeginGroup.
                        service.CreateMenuItem(designerControl);
                        designerControl.cmDesigner.SubItems[designerControl.cmDesigner.SubItems.Count - 1].BeginGroup = begin;
                        begin = false;
                    }
                }
            }

            //CreateItem ShowInContextMenu
            Hashtable hash = new Hashtable();

            // pos tells the first component, which seeds hash, apart from later ones, which narrow
            // it.
            int pos = 0;
            foreach (StiComponent component in components)
            {
                PropertyDescriptorCollection properties = StiPropertiesGetter.GetPropertiesFromComponent(component, null, PropertySort.Alphabetical, StiGuiMode.Gui);

                var localHash = new Hashtable();

                foreach (PropertyDescriptor property in properties)
                {
                    // Any failure, such as a missing property or a value that cannot be cast to
                    // bool, silently skips that property.
                    try
                    {
                        PropertyInfo propertyInfo = property.ComponentType.GetProperty(property.Name, property.PropertyType);

                        var attributes = propertyInfo.GetCustomAttributes(typeof(StiShowInContextMenuAttribute), false) as StiShowInContextMenuAttribute[];
                        if (attributes != null && attributes.Length > 0)
                        {
                            StiEngineAttribute[] attr = propertyInfo.GetCustomAttributes(typeof(StiEngineAttribute), true) as StiEngineAttribute[];
                            // A property is kept if it has no engine attribute, or if its first
                            // engine attribute matches the report's engine version or All.
                            if (attr == null || attr.Length == 0 ||
                                attr[0].Version == designerControl.Report.EngineVersion ||
                                attr[0].Version == StiEngineVersion.All)
                            {
                                //Check Browsable
                                var browsable = propertyInfo.GetCustomAttributes(typeof(BrowsableAttribute), true) as BrowsableAttribute[];
                                // A property marked Browsable(false) is left out even if it is
                                // flagged for the context menu.
                                if (browsable == null || browsable.Length == 0 || browsable[0].Browsable)
                                {
                                    // Keyed by property name and holding that component's current
                                    // value.
                                    localHash[propertyInfo.Name] = (bool)propertyInfo.GetValue(component);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                if (pos == 0)
                {
                    hash = localHash;
                }

                else
                {
                    // Keeps only keys present in both tables, with the first component's value. If
                    // the first component has Enabled=true and Printable=false and the second has
                    // only Enabled, the result is {Enabled: true}; the check state therefore
                    // reflects the first component.
                    Hashtable newHash = new Hashtable();
                    foreach (string key in hash.Keys)
                    {
                        if (hash[key] != null && (localHash[key]) != null)
                        {
                            if (hash[key] != null)
                            {
                                newHash[key] = hash[key];
                            }
                            else if (localHash[key] != null)
                            {
                                newHash[key] = localHash[key];
                            }
                        }
                    }
                    hash = newHash;
                }

                pos++;
            }

            var keys = new object[hash.Keys.Count];
            hash.Keys.CopyTo(keys, 0);
            // Items appear alphabetically by property name.
            Array.Sort(keys);
            
            int groupCount = 0;
            foreach (string name in keys)
            {
                // With several components selected and all of them driving Enabled by expression,
                // no Enabled item is shown. If only some do, a normal check item appears, and the
                // click handler skips the components that have an expression.
                if (name == EnabledPropertyName && components.Count > 1 && components.Cast<StiComponent>().All(component => StiAppExpressionHelper.IsExpressionSpecified(component, EnabledPropertyName)))
                    continue;

                var isSingleEnabledExpression =
                    name == EnabledPropertyName && components.Count == 1 && StiAppExpressionHelper.IsExpressionSpecified(components[0], EnabledPropertyName);

                var item = new StiButtonItemX();
                if (isSingleEnabledExpression)
                {
                    // If Loc.GetMain throws for this name, the raw property name is used as the
                    // caption.
                    try
                    {
                        item.Text = Loc.GetMain(name) + " (" + Loc.GetMain("Expression") + ") ...";
                    }
                    catch
                    {
                        item.Text = name + " (" + "Expression" + ") ...";
                    }
                    // The expression item is never shown checked and does not toggle, because it
                    // only opens the editor.
                    item.Checked = false;
                    item.Click += (s, e) => ContextMenuForSingleEnabledExpression_Click(item, designerControl);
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
                        item.Text = name;
                    }
                    item.Checked = (bool)hash[name];
                    // The lambda captures this item so the handler can read its Tag and Checked
                    // state.
                    item.Click += (s, e) => MenuItemShowInContextMenu_Click(item, designerControl);
                    item.AutoCheckOnClick = true;
                    item.AutoCollapseOnClick = false;
                }
                // Tag holds the property name that MenuItemShowInContextMenu_Click reads back.
                item.Tag = name;
                // Only the first property item starts a group, which separates the property items
                // from the service items above them.
                item.BeginGroup = groupCount == 0;
                designerControl.cmDesigner.SubItems.Add(item);

                groupCount++;
            }

            if (!designerEnabled)
            {
                foreach (StiButtonItemX item in designerControl.cmDesigner.SubItems)
                    item.Enabled = false;
            }
        }

        /// <summary>
        /// Reads the selection again at click time and does nothing unless exactly one component is
        /// selected and it still has an Enabled expression.
        /// </summary>
        private static void ContextMenuForSingleEnabledExpression_Click(ButtonItem button, StiDesignerControl designer)
        {
            var selectedComponents = designer.GetSelected();

            if (selectedComponents.Count != 1)
                return;

            var component = selectedComponents[0];

            if (!StiAppExpressionHelper.IsExpressionSpecified(component, EnabledPropertyName))
                return;

            var report = component.Report;

            var oldExpressionValue = StiAppExpressionHelper.GetExpressionValue(component, EnabledPropertyName);
            var newExpressionValue = oldExpressionValue;

            var editResult =
                StiTextEditor.EditExpression(report, ref newExpressionValue, StiExpressionTip.Application, null, null);
            // Cancelling the editor or leaving the text unchanged adds no undo step and changes
            // nothing.
            if (!editResult || oldExpressionValue == newExpressionValue)
                return;

            // The undo snapshot is taken before the expression is written, so undo restores the
            // old expression.
            designer.UndoRedoSave(button.Text, true);
            StiAppExpressionHelper.SetExpression(component, EnabledPropertyName, newExpressionValue);
            // Re-evaluates the component's application expressions so the new Enabled expression
            // takes effect.
            StiAppParser.ProcessExpressions(component, false);

            designer.InvokeSelectedObjectsChanged();
            designer.Refresh();
        }

        /// <summary>
        /// Writes the button's Checked value, by reflection, to the property named in its Tag on
        /// every selected component.
        /// </summary>
        private static void MenuItemShowInContextMenu_Click(ButtonItem button, StiDesignerControl designer)
        {
            StiComponentsCollection selectedComponents = designer.GetSelected();

            // One undo step is saved for the whole batch, before any component is changed.
            designer.UndoRedoSave(button.Text, true);

            foreach (StiComponent component in selectedComponents)
            {
                try
                {
                    var propertyName = (string)button.Tag;

                    // A component whose Enabled is driven by an expression keeps that expression
                    // and is not overwritten.
                    if (propertyName == EnabledPropertyName && StiAppExpressionHelper.IsExpressionSpecified(component, EnabledPropertyName))
                        continue;

                    // A failure on one component, such as a missing property or the wrong type, is
                    // swallowed so the remaining components are still updated.
                    PropertyInfo property = component.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
                    property.SetValue(component, button.Checked);
                    if (designer.Report.GetCurrentPage().IsDashboard) designer.Builder.Redraw();
                }
                catch
                {
                }
            }
            // Listeners are notified once, after all components have been updated.
            designer.InvokeSelectedObjectsChanged();
        }
        #endregion
    }
}
